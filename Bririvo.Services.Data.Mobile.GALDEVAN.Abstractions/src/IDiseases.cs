/*
 * Declares async disease lookups: the full list, one disease's details, and lists tied to an
 * article, department, department section, diagnostic, employee, operation, therapy or video.
 * Unlike the article lists, none of these calls takes skip or take, so no paging can be requested.
 */
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Diseases;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

/// <summary>
/// Disease queries, each tied to a related entity by its integer id.
/// </summary>
public interface IDiseases
{
	Task<MethodResult<GetDiseaseDetails.Result>> GetDiseaseDetails(int diseaseId, bool refresh);

	Task<MethodResult<GetDiseases.Result>> GetDiseases(bool refresh);

	Task<MethodResult<GetDiseasesByArticle.Result>> GetDiseasesByArticle(int articleId, bool refresh);

	Task<MethodResult<GetDiseasesByDepartment.Result>> GetDiseasesByDepartment(int departmentId, bool refresh);

	/// <summary>
	/// sectionId refers to a department section from IDepartments.
	/// </summary>
	Task<MethodResult<GetDiseasesByDepartmentSection.Result>> GetDiseasesByDepartmentSection(int sectionId,
		bool refresh);

	Task<MethodResult<GetDiseasesByDiagnostic.Result>> GetDiseasesByDiagnostic(int diagnosticId, bool refresh);

	/// <summary>
	/// employeeId is the integer id; unlike IEmployees.GetEmployeeImageUrl, there is no Guid
	/// overload here.
	/// </summary>
	Task<MethodResult<GetDiseasesByEmployee.Result>> GetDiseasesByEmployee(int employeeId, bool refresh);

	Task<MethodResult<GetDiseasesByOperation.Result>> GetDiseasesByOperation(int operationId, bool refresh);

	Task<MethodResult<GetDiseasesByTherapy.Result>> GetDiseasesByTherapy(int therapyId, bool refresh);

	Task<MethodResult<GetDiseasesByVideo.Result>> GetDiseasesByVideo(int videoId, bool refresh);
}
