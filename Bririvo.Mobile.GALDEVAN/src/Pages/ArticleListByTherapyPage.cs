/*
 * Lists the articles about the therapy given by the TherapyId query parameter, forwarding the base
 * page's skip, take and refresh to the data service.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(TherapyId), nameof(TherapyId))]
public class ArticleListByTherapyPage : ArticleListPageBase
{
    public ArticleListByTherapyPage()
    {
        Title = "Статьи об этом методе лечения";
    }

    public int TherapyId { get; set; }

    protected override async Task<object> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        return (await DataService.Articles.GetArticlesByTherapy(TherapyId, skip, take, refresh))?.Data;
    }
}
