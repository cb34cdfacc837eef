/*
 * Lists the departments linked to one article, chosen by the ArticleId query parameter, as a flat
 * list built by the shared department list base.
 */
#nullable enable

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(ArticleId), nameof(ArticleId))]
public class DepartmentListByArticlePage : DepartmentListPageBase
{
    public int ArticleId { get; set; }

    /// <summary>
    /// false turns off grouping, so no categories are fetched.
    /// </summary>
    public DepartmentListByArticlePage() : base(false)
    {
        Title = "Эта статья об отделениях";
    }

    protected override async Task<object?> RetrieveDepartmentsAsync(bool refresh)
    {
        // A null response or null Data gives null.
        var result = await DataService.Departments.GetDepartmentsByArticle(ArticleId, refresh);
        return result?.Data;
    }
}
