/*
 * Shared base for the article list pages: a refreshable AppListPage showing an ArticleList, which
 * turns a chosen ArticleItem into its details route while subclasses supply RetrieveDataAsync.
 */
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using static Bririvo.Site.Api.Abstractions.Data.Articles;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public abstract class ArticleListPageBase : AppListPage
{
    public ArticleListPageBase() : base(withRefresh: true, loadedThreshold: 30)
    {
        // The list asks for more items when five remain unseen.
        Content = new ArticleList { RemainingItemsThreshold = 5 };
    }

    protected override string GetSelectedItemRoute(object selectedItem)
    {
        return AppConstants.Routing.GetArticleDetails(((ArticleItem)selectedItem).Id).Url;
    }
}
