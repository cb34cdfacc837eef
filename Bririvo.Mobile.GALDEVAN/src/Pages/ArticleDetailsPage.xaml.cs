/*
 * Shows one article as a web page with a bottom sheet of related links. RetrieveDataAsync points
 * Url at the article text for ArticleId, fetches the details, returns them and uses them to enable
 * the bottom sheet. NavigateAsync reads the details back from Data, maps a tapped button key or
 * social-network name to a route and navigates through Shell only when one matched.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(ArticleId), nameof(ArticleId))]
public partial class ArticleDetailsPage : Bririvo.Mobile.GALDEVAN.Pages.Base.AppDetailsWebPage
{
    /// <summary>
    /// Filled from the navigation query parameter of the same name and read on every data load.
    /// </summary>
    public int ArticleId { get; set; }

    public ArticleDetailsPage()
    {
        InitializeComponent();
        this.BottomSheetTitle = "Связанная информация";
    }

    protected override async Task<object> RetrieveDataAsync(bool refresh)
    {
        this.Url = $"https://clinic.example/MobileApp/Articles/Text/{this.ArticleId}";
        var result = (await this.DataService.Articles.GetArticleDetails(this.ArticleId, refresh))?.Data;

        if (result != null)
        {
            // Enabled when any related item exists. For example, no gallery and all six counts
            // zero gives false, while one author gives true. When result is null this block is
            // skipped and the previous value stays.
            this.BottomSheetEnabled = result != null && (result.ImageGalleryId.HasValue || result.AuthorCount > 0 || result.DepartmentCount > 0 || result.DiagnosticCount > 0 || result.DiseaseCount > 0 || result.OperationCount > 0 || result.TherapyCount > 0);
        }

        return result;
    }

    protected override async Task NavigateAsync(object obj)
    {
        // Assumes Data holds this article's details object, because every route id below comes
        // from it.
        var result = (Bririvo.Site.Api.Abstractions.Data.Articles.GetArticleDetails.Result)this.Data;
        Bririvo.Common.Mobile.Abstractions.Routing.RouteData? routeData = null;

        if (obj is Bririvo.Mobile.GALDEVAN.Controls.IconButtonCollectionItem item)
        {
            switch (item.Key)
            {
                case "ImageGallery":
                    // Relies on ImageGalleryId having a value when this key is tapped.
                    routeData = Bririvo.Mobile.GALDEVAN.Abstractions.AppConstants.Routing.GetImageGallery(result.ImageGalleryId.Value);
                    break;

                case "Authors":
                    routeData = Bririvo.Mobile.GALDEVAN.Abstractions.AppConstants.Routing.GetEmployeeAuthorListByArticle(result.Id);
                    break;

                case "Departments":
                    routeData = Bririvo.Mobile.GALDEVAN.Abstractions.AppConstants.Routing.GetDepartmentListByArticle(result.Id);
                    break;

                case "Diagnostics":
                    routeData = Bririvo.Mobile.GALDEVAN.Abstractions.AppConstants.Routing.GetDiagnosticListByArticle(result.Id);
                    break;

                case "Therapies":
                    routeData = Bririvo.Mobile.GALDEVAN.Abstractions.AppConstants.Routing.GetTherapyListByArticle(result.Id);
                    break;

                case "Operations":
                    routeData = Bririvo.Mobile.GALDEVAN.Abstractions.AppConstants.Routing.GetOperationListByArticle(result.Id);
                    break;

                case "Diseases":
                    routeData = Bririvo.Mobile.GALDEVAN.Abstractions.AppConstants.Routing.GetDiseaseListByArticle(result.Id);
                    break;
            }
        }
        else if (obj is string str)
        {
            switch (str)
            {
                case "Telegram":
                    routeData = new Bririvo.Common.Mobile.Abstractions.Routing.RouteData("telegram");
                    break;

                case "Vk":
                    routeData = new Bririvo.Common.Mobile.Abstractions.Routing.RouteData("vk");
                    break;
            }
        }

        // Unrecognised keys or strings, and any other obj type, leave routeData null, so no
        // navigation happens.
        if (routeData != null)
        {
            await Shell.Current.GoToAsync(routeData.Url, routeData.Parameters);
        }
    }
}
