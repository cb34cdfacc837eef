/*
 * Lists the articles for the department given by the DepartmentId query parameter, passing the
 * base page's skip, take and refresh straight to the data service.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(DepartmentId), nameof(DepartmentId))]
public class ArticleListByDepartmentPage : ArticleListPageBase
{
    public ArticleListByDepartmentPage()
    {
        Title = "Статьи сотрудников отделения";
    }

    public int DepartmentId { get; set; }

    protected override async Task<object> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        return (await DataService.Articles.GetArticlesByDepartment(DepartmentId, skip, take, refresh))?.Data;
    }
}
