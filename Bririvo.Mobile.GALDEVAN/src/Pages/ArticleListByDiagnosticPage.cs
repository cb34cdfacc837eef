/*
 * Lists the articles about the diagnostic given by the DiagnosticId query parameter, passing the
 * base page's skip, take and refresh straight to the data service.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(DiagnosticId), nameof(DiagnosticId))]
public class ArticleListByDiagnosticPage : ArticleListPageBase
{
    public ArticleListByDiagnosticPage()
    {
        Title = "Статьи об этом исследовании";
    }

    public int DiagnosticId { get; set; }

    protected override async Task<object> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        return (await DataService.Articles.GetArticlesByDiagnostic(DiagnosticId, skip, take, refresh))?.Data;
    }
}
