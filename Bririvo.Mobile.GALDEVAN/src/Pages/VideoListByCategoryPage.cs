/*
 * Lists the videos of one category, chosen by the CategoryId query parameter, through the shared
 * paged video list. On first load it also looks up that category to set the page title.
 */
using static Bririvo.Site.Api.Abstractions.Data.Videos;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[global::Microsoft.Maui.Controls.QueryProperty("CategoryId", "CategoryId")]
public class VideoListByCategoryPage : VideoListPageBase
{
    private VideoCategoryItem _category;

    public int CategoryId { get; set; }

    protected override async Task<object> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        // The category is cached in _category, so the category list is fetched again only while no
        // match has been found.
        if (_category is null)
        {
            var categories = (await DataService.Videos.GetVideoCategories(refresh))?.Data;
            // If no category has this id, the method returns null without fetching any videos.
            _category = categories?.SingleOrDefault(o => o.Id == CategoryId);
            if (_category is null)
            {
                return null;
            }

            Title = _category.Name;
        }

        return (await DataService.Videos.GetVideosByCategory(CategoryId, skip, take, refresh))?.Data;
    }
}
