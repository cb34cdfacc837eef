/*
 * Lists the articles for the department section given by the SectionId query parameter, passing
 * the base page's skip, take and refresh straight to the data service.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(SectionId), nameof(SectionId))]
public class ArticleListByDepartmentSectionPage : ArticleListPageBase
{
    public ArticleListByDepartmentSectionPage()
    {
        Title = "Статьи сотрудников подразделения";
    }

    public int SectionId { get; set; }

    protected override async Task<object> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        return (await DataService.Articles.GetArticlesByDepartmentSection(SectionId, skip, take, refresh))?.Data;
    }
}
