/*
 * Lists the articles about the disease given by the DiseaseId query parameter, forwarding the base
 * page's skip, take and refresh to the data service.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(DiseaseId), nameof(DiseaseId))]
public class ArticleListByDiseasePage : ArticleListPageBase
{
    public ArticleListByDiseasePage()
    {
        Title = "Статьи, связанные данным с заболеванием";
    }

    public int DiseaseId { get; set; }

    protected override async Task<object> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        return (await DataService.Articles.GetArticlesByDisease(DiseaseId, skip, take, refresh))?.Data;
    }
}
