/*
 * Instrumental study result that adds the employee id, study type name and device name to the
 * common study fields.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	public class PatientDeviceStudy : PatientStudyBase
	{
		public int EmployeeId { get; set; }
		public string TypeName { get; set; }
		public string DeviceName { get; set; }
	}
}
