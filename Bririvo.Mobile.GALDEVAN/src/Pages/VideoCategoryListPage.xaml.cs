/*
 * Shows video categories as shaded tiles and supplies a list of videos as the page's data.
 * RetrieveDataAsync reads a tile style and a base colour from app resources, fetches the
 * categories and rebuilds the tile collection. It then reads a count setting and fetches that many
 * videos from the start of the list. NavigateAsync turns a tapped tile or video into a route and
 * navigates there through Shell.
 */
using CommunityToolkit.Maui.Core.Extensions;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Bririvo.Common.Mobile.Abstractions.Routing;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.Videos;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class VideoCategoryListPage : AppDetailsPage
{
    public VideoCategoryListPage()
    {
        InitializeComponent();
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        App.Current.Resources.TryGetValue("VideosItem", out object? style);
        App.Current.Resources.TryGetValue("Blue", out object? color);

        Style? tileStyle = (Style?)style;
        Color tileColor = (Color)color!;

        float tileBlackKeyMaxPercentage = tileColor.GetPercentBlackKey();
        float tileCyanMaxPercentage = tileColor.GetPercentCyan();

        var categories = (await DataService.Videos.GetVideoCategories(refresh))?.Data?.ToList();

        // Clearing first keeps a refresh from adding a second set of tiles next to the old ones.
        buttons.Items.Clear();

        for (int i = 0; i < categories!.Count; i++)
        {
            VideoCategoryItem item = categories[i];
            // Each tile lowers the black-key and cyan values by i/10, capped at 1, so later tiles
            // shift away from the base colour; with a base value of 0.5, the third tile (i = 2)
            // gets 0.3.
            buttons.Items.Add(new()
            {
                Style = tileStyle,
                IconColor = Colors.White,
                TitleColor = Colors.White,
                Key = item.Id.ToString(),
                Title = item.Name,
                Background = tileColor.WithBlackKey(Math.Min(tileBlackKeyMaxPercentage - i / 10f, 1f))
                                      .WithCyan(Math.Min(tileCyanMaxPercentage - i / 10f, 1f))
            });
        }

        int newVideoCount = await SettingService.GetSettingAsync<int>(DataConstants.Settings.Content_NewVideoCount, true);

        var newVideos = (await DataService.Videos.GetVideos(skip: 0, newVideoCount, refresh))?.Data;
        return newVideos;
    }

    protected override async Task NavigateAsync(object? obj)
    {
        RouteData? routeData = null;
        if (obj is IconButtonCollectionItem category)
        {
            // Key holds the category Id as a string, set when the tiles are built, so parsing it
            // gives that Id back.
            routeData = AppConstants.Routing.GetVideoListByCategory(int.Parse(category.Key!));
        }
        else if (obj is VideoItem video)
        {
            routeData = AppConstants.Routing.GetVideoDetails(video.Id);
        }

        // Any other object type leaves routeData null, so no navigation happens.
        if (routeData != null)
        {
            await Shell.Current.GoToAsync(routeData.Url, routeData.Parameters!);
        }
    }
}
