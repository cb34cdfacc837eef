/*
 * Declares department queries: categories, the list, details, and phone and section lookups by
 * department id. It also has reverse lookups that find the departments linked to an article,
 * disease, opinion or video id. Every call takes a refresh flag and returns its typed Result
 * inside MethodResult.
 */
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Departments;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

public interface IDepartments
{
	Task<MethodResult<GetDepartmentCategories.Result>> GetDepartmentCategories(bool refresh);

	Task<MethodResult<GetDepartmentDetails.Result>> GetDepartmentDetails(int departmentId, bool refresh);

	Task<MethodResult<GetDepartmentPhones.Result>> GetDepartmentPhones(int departmentId, bool refresh);

	Task<MethodResult<GetDepartments.Result>> GetDepartments(bool refresh);

	Task<MethodResult<GetDepartmentsByArticle.Result>> GetDepartmentsByArticle(int articleId, bool refresh);

	Task<MethodResult<GetDepartmentsByDisease.Result>> GetDepartmentsByDisease(int diseaseId, bool refresh);

	Task<MethodResult<GetDepartmentsByOpinion.Result>> GetDepartmentsByOpinion(int opinionId, bool refresh);

	Task<MethodResult<GetDepartmentsByVideo.Result>> GetDepartmentsByVideo(int videoId, bool refresh);

	/// <summary>
	/// sectionId is an int, matching the sectionId parameters of the ByDepartmentSection calls in
	/// IDiagnostics and IEmployees.
	/// </summary>
	Task<MethodResult<GetDepartmentSectionDetails.Result>> GetDepartmentSectionDetails(int sectionId, bool refresh);

	Task<MethodResult<GetDepartmentSections.Result>> GetDepartmentSections(int departmentId, bool refresh);
}
