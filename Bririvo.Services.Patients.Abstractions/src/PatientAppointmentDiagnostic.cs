/*
 * Holds the details of a diagnostic appointment target: numeric id, name, optional image and
 * owning department.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	using System;

	public class PatientAppointmentDiagnostic
	{
		public Int32 Id { get; set; }
		public String Name { get; set; }
		public Guid? ImageId { get; set; }

		public Int32 DepartmentId { get; set; }
		public String DepartmentName { get; set; }
	}
}
