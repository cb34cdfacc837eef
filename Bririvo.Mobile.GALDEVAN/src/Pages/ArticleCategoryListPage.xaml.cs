/*
 * Builds a page of article categories and new articles: RetrieveDataAsync fills the button
 * collection with one coloured button per category from the data service, then returns a set of
 * articles whose size comes from a setting. NavigateAsync turns a tapped category button or
 * article into a route and navigates the shell there.
 */
using CommunityToolkit.Maui.Core.Extensions;
using Microsoft.Maui.Controls;
using System.Diagnostics.CodeAnalysis;
using Bririvo.Common;
using Bririvo.Common.Mobile.Abstractions.Routing;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using static Bririvo.Site.Api.Abstractions.Data.Articles;
using static Bririvo.Site.Api.Abstractions.Data.Articles.GetArticleCategories;
using static Bririvo.Site.Api.Abstractions.Data.Articles.GetArticlesByCategory;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages;


public partial class ArticleCategoryListPage : AppDetailsPage
{
    public ArticleCategoryListPage()
    {
        InitializeComponent();
    }
    protected override async Task<object> RetrieveDataAsync(bool refresh)
    {
        App.Current.Resources.TryGetValue("ArticlesItem", out var articleStyleValue);
        App.Current.Resources.TryGetValue("Brand", out var brandValue);

        var articleStyle = (Style)articleStyleValue!;
        var brand = (Color)brandValue!;

        float lightnessKey = brand.GetPercentBlackKey();
        float magentaKey = brand.GetPercentMagenta();

        var result = await DataService.Articles.GetArticleCategories(refresh);

        List<ArticleCategoryItem> list = result?.Data?.ToList();

        // Clearing first keeps a refresh from appending a second set of category buttons.
        buttons.Items.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            ArticleCategoryItem data = list[i];
            // Each later button is shaded from the brand colour: the black key drops by 0.2 and
            // the magenta by 0.1 per index, capped at 1; for i = 3 that is black key minus 0.6,
            // magenta minus 0.3.
            buttons.Items.Add(new IconButtonCollectionItem
            {
                Style = articleStyle,
                IconColor = Colors.White,
                TitleColor = Colors.White,
                Background = brand.WithBlackKey(Math.Min(lightnessKey - i / 5f, 1f)).WithMagenta(Math.Min(magentaKey - i / 10f, 1f)),
                Key = data.Id.ToString(),
                Title = data.Name
            });
        }
        var newArticleCount = await SettingService.GetSettingAsync<int>(DataConstants.Settings.Content_NewArticleCount, true);

        // The number of articles requested comes from the new-article-count setting read just
        // above.
        var result2 = await DataService.Articles.GetArticlesByCategory(5, 0, newArticleCount, refresh);

        return result2?.Data;
    }

    [SuppressMessage("Compiler", "CS8602:Dereference of a possibly null reference.")]
    protected override async Task NavigateAsync(object obj)
    {
        // Stays null for any other object type, so such a selection causes no navigation.
        RouteData data = null;

        if (obj is IconButtonCollectionItem button)
        {
            data = AppConstants.Routing.GetArticleListByCategory(int.Parse(button.Key));
        }
        else if (obj is ArticleItem newItem)
        {
            data = AppConstants.Routing.GetArticleDetails(newItem.Id);
        }
        if (data != null)
        {
            await Shell.Current.GoToAsync(data.Url, data.Parameters);
        }
    }
}
