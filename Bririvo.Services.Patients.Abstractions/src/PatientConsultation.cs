/*
 * Consultation result that adds the employee id, specialization and an optional emergency
 * hospitalization flag to the common study fields.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	public class PatientConsultation : PatientStudyBase
	{
		public int EmployeeId { get; set; }
		public string Specialization { get; set; }
		public bool? IsEmergencyHospitalization { get; set; }
	}
}
