/*
 * A single named result value of a study, with an integer Order.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	public class PatientStudyParameter
	{
		public int Order { get; set; }
		public string Name { get; set; }
		public string Value { get; set; }
	}
}
