/*
 * Declares async article lookups: the category list, one article's details, and paged article
 * lists filtered by category, department, department section, diagnostic, disease, employee,
 * operation or therapy. Every method wraps its payload in MethodResult, typed by the Result of the
 * matching nested class in Articles.
 */
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Articles;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

/// <summary>
/// Article queries; refresh asks the implementation to bypass any cached copy.
/// </summary>
public interface IArticles
{
	Task<MethodResult<GetArticleCategories.Result>> GetArticleCategories(bool refresh);

	/// <summary>
	/// Takes a single article id and has no skip or take, unlike the filtered lists below.
	/// </summary>
	Task<MethodResult<GetArticleDetails.Result>> GetArticleDetails(int articleId, bool refresh);

	/// <summary>
	/// skip and take page the results: skip = 20, take = 10 asks for items 21 to 30.
	/// </summary>
	Task<MethodResult<GetArticlesByCategory.Result>> GetArticlesByCategory(int categoryId, int skip, int take,
		bool refresh);

	/// <summary>
	/// skip and take page the list as in GetArticlesByCategory; only the filter id differs.
	/// </summary>
	Task<MethodResult<GetArticlesByDepartment.Result>> GetArticlesByDepartment(int departmentId, int skip, int take,
		bool refresh);

	/// <summary>
	/// sectionId is a department section id, the same kind IDepartments.GetDepartmentSectionDetails
	/// takes.
	/// </summary>
	Task<MethodResult<GetArticlesByDepartmentSection.Result>> GetArticlesByDepartmentSection(int sectionId, int skip,
		int take, bool refresh);

	Task<MethodResult<GetArticlesByDiagnostic.Result>> GetArticlesByDiagnostic(int diagnosticId, int skip, int take,
		bool refresh);

	Task<MethodResult<GetArticlesByDisease.Result>> GetArticlesByDisease(int diseaseId, int skip, int take,
		bool refresh);

	Task<MethodResult<GetArticlesByEmployee.Result>> GetArticlesByEmployee(int employeeId, int skip, int take,
		bool refresh);

	Task<MethodResult<GetArticlesByOperation.Result>> GetArticlesByOperation(int operationId, int skip, int take,
		bool refresh);

	Task<MethodResult<GetArticlesByTherapy.Result>> GetArticlesByTherapy(int therapyId, int skip, int take,
		bool refresh);
}
