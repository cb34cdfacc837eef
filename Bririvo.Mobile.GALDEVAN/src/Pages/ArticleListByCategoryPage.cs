/*
 * Lists the articles of the category given by the CategoryId query parameter, page by page through
 * skip and take.
 */
using static Bririvo.Site.Api.Abstractions.Data.Articles;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(CategoryId), nameof(CategoryId))]
public class ArticleListByCategoryPage : ArticleListPageBase
{
    public int CategoryId { get; set; }

    protected override async Task<object> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        // The category list is fetched until a match is cached in _category, which also sets
        // Title; if nothing matches, null is returned and no articles are requested.
        if (_category is null)
        {
            var categories = (await DataService.Articles.GetArticleCategories(refresh))?.Data;
            _category = categories?.SingleOrDefault(o => o.Id == CategoryId);

            if (_category is null)
                return null;

            Title = _category.Name;
        }
        
        return (await DataService.Articles.GetArticlesByCategory(CategoryId, skip, take, refresh))?.Data;
    }

    private ArticleCategoryItem _category;
}
