/*
 * Declares employee queries: details, image URLs, and full or filtered lists. It also has lookups
 * by department, section, operation, opinion, video, specialization or article, and schedules for
 * sets of ids. Calls take a refresh flag and return typed results inside MethodResult.
 */
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Employees;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

public interface IEmployees
{
	Task<MethodResult<GetEmployeeDetails.Result>> GetEmployeeDetails(int employeeId, bool refresh);

	/// <summary>
	/// isTele is a nullable bool, so callers can pass true, false or null, while isAvailable must
	/// always be given.
	/// </summary>
	Task<MethodResult<GetEmployeeIdsHavingSchedules.Result>> GetEmployeeIdsHavingSchedules(bool isAvailable,
		bool? isTele, bool refresh);

	/// <summary>
	/// Two overloads return the same Result type, one for an int employee id and one for a Guid
	/// employee id.
	/// </summary>
	Task<MethodResult<GetEmployeeImageUrl.Result>> GetEmployeeImageUrl(int employeeId, bool refresh);

	Task<MethodResult<GetEmployeeImageUrl.Result>> GetEmployeeImageUrl(Guid employeeId, bool refresh);

	Task<MethodResult<GetEmployees.Result>> GetEmployees(bool refresh);

	/// <summary>
	/// This overload narrows the list to employeeIds, which may be null. allowCachedEmployeeList
	/// defaults to false at each call site.
	/// </summary>
	Task<MethodResult<GetEmployees.Result>> GetEmployees(IEnumerable<int>? employeeIds, bool refresh,
		bool allowCachedEmployeeList = false);

	Task<MethodResult<GetEmployeesBoundToDepartment.Result>> GetEmployeesBoundToDepartment(int departmentId,
		bool refresh);

	Task<MethodResult<GetEmployeesByDepartment.Result>> GetEmployeesByDepartment(int departmentId, bool refresh,
		bool allowCachedEmployeeList = false);

	Task<MethodResult<GetEmployeesWithAppointmentByDepartmentSection.Result>>
		GetEmployeesWithAppointmentByDepartmentSection(int sectionId, bool refresh);

	Task<MethodResult<GetEmployeesByDepartmentSection.Result>> GetEmployeesByDepartmentSection(int sectionId,
		bool refresh);

	Task<MethodResult<GetEmployeesByOperation.Result>> GetEmployeesByOperation(int operationId, bool refresh);

	Task<MethodResult<GetEmployeesByOpinion.Result>> GetEmployeesByOpinion(int opinionId, bool refresh);

	Task<MethodResult<GetEmployeesBySpecializationForCheckUp.Result>> GetEmployeesBySpecializationForCheckUp(
		int specializationId, bool refresh);

	Task<MethodResult<GetEmployeesByVideo.Result>> GetEmployeesByVideo(int videoId, bool refresh);

	/// <summary>
	/// Both schedule calls take an int[] of employee ids, so one request covers several employees.
	/// The ForCheckUp variant returns its own Result type.
	/// </summary>
	Task<MethodResult<GetEmployeeSchedules.Result>> GetEmployeeSchedules(int[] employeeIds, bool refresh);

	Task<MethodResult<GetEmployeeSchedulesForCheckUp.Result>> GetEmployeeSchedulesForCheckUp(int[] employeeIds,
		bool refresh);

	Task<MethodResult<GetEmployeeAuthorsByArticle.Result>> GetEmployeeAuthorsByArticle(int articleId, bool refresh);
}
