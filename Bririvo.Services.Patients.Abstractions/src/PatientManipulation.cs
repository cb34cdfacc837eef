/*
 * Manipulation result that adds the employee id and specialization to the common study fields.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	public class PatientManipulation : PatientStudyBase
	{
		public int EmployeeId { get; set; }
		public string Specialization { get; set; }
	}
}
