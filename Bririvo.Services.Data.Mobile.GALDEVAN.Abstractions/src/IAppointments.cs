/*
 * Declares appointment-booking calls, each returning MethodResult<bool>. Each is offered as two
 * overloads: one that identifies the person by name and phone, and one that takes a patient Guid.
 */
using Bririvo.Common;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

public interface IAppointments
{
	/// <summary>
	/// Times are keyed by int id in a Dictionary, so each employee or diagnostic id can carry only
	/// one DateTime per call.
	/// </summary>
	Task<MethodResult<bool>> AddAppointment(string? firstName, string? middleName, string? lastName, PhoneNumber? phone,
		Dictionary<int, DateTime> employeeTimes, Dictionary<int, DateTime> diagnosticTimes);

	Task<MethodResult<bool>> AddAppointment(Guid patientId, Dictionary<int, DateTime> employeeTimes,
		Dictionary<int, DateTime> diagnosticTimes);

	Task<MethodResult<bool>> AddManualAppointment(string? firstName, string? middleName, string? lastName,
		PhoneNumber? phone, string comment);

	Task<MethodResult<bool>> AddManualAppointment(Guid patientId, string comment);

	Task<MethodResult<bool>> AddCheckUpAppointment(int checkUpId, string firstName, string middleName, string lastName,
		PhoneNumber? phone, int employeeId, DateTime time);

	Task<MethodResult<bool>> AddCheckUpAppointment(int checkUpId, Guid patientId, int employeeId, DateTime time);
}
