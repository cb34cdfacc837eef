/*
 * Lists the articles by the employee given by the EmployeeId query parameter, forwarding the base
 * page's skip, take and refresh to the data service.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(EmployeeId), nameof(EmployeeId))]
public class ArticleListByEmployeePage : ArticleListPageBase
{
    public ArticleListByEmployeePage()
    {
        Title = "Статьи этого специалиста";
    }

    public int EmployeeId { get; set; }

    protected override async Task<object> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        return (await DataService.Articles.GetArticlesByEmployee(EmployeeId, skip, take, refresh))?.Data;
    }
}
