/*
 * Lists the articles about the operation given by the OperationId query parameter, forwarding the
 * base page's skip, take and refresh to the data service.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(OperationId), nameof(OperationId))]
public class ArticleListByOperationPage : ArticleListPageBase
{
    public ArticleListByOperationPage()
    {
        Title = "Статьи об этой операции";
    }

    public int OperationId { get; set; }

    protected override async Task<object> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        return (await DataService.Articles.GetArticlesByOperation(OperationId, skip, take, refresh))?.Data;
    }
}
