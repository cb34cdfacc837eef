/*
 * Holds one appointment slot and its target, which is either an employee or a diagnostic service;
 * each kind of target has its own detail object, and Type marks which kind applies.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	using System;

	public class PatientAppointment
	{
		public string Title { get; set; }
		public string Comment { get; set; }
		public DateTime FromDate { get; set; }
		public DateTime ToDate { get; set; }
		/// <summary>
		/// Tells which of the Employee and Diagnostic detail objects describes the target.
		/// </summary>
		public PatientAppointmentType Type { get; set; }
		public bool IsTele { get; set; }
		/// <summary>
		/// Идентификаторы слотов доступного расписания в МИС
		/// </summary>
		public Guid ScheduleId { get; set; }
		public PatientAppointmentEmployee Employee { get; set; }
		public PatientAppointmentDiagnostic Diagnostic { get; set; }
	}

	public enum PatientAppointmentType
	{
		Employee,
		Diagnostic
	}
}
