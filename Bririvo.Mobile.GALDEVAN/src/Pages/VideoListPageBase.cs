/*
 * Shared base for the video list pages. It sets up a VideoList as the content and turns a tapped
 * item into the route of its video details page.
 */
using static Bririvo.Site.Api.Abstractions.Data.Videos;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public abstract class VideoListPageBase : AppListPage
{
    // СПЕЦКОНСТРУКТОРЫ
    #region .ctor

    public VideoListPageBase()
        : base(true, 30)
    {
        // More items are requested when five items remain below the visible ones.
        Content = new VideoList()
        {
            RemainingItemsThreshold = 5
        };
    }

    #endregion


    // ПЕРЕОПРЕДЕЛЕННЫЕ МЕТОДЫ
    #region Переопределенные методы

    protected override string GetSelectedItemRoute(object selectedItem)
    {
        // Every subclass's data must hold VideoItem entries, or this cast throws.
        return AppConstants.Routing.GetVideoDetails(((VideoItem)selectedItem).Id).Url;
    }

    #endregion
}
