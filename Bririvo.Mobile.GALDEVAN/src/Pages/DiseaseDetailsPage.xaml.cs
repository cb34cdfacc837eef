/*
 * Loads one disease's details by the id passed in through Shell query navigation and sets the
 * matching web URL. When an icon button item is tapped, its key is mapped to a route for a related
 * list or image gallery, and the page navigates there.
 */
using static Bririvo.Site.Api.Abstractions.Data.Diseases;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(DiseaseId), nameof(DiseaseId))]
public partial class DiseaseDetailsPage : Base.AppDetailsWebPage
{
    /// <summary>
    /// Shell fills this from the "DiseaseId" query parameter and leaves it 0 until then.
    /// </summary>
    public int DiseaseId { get; set; }

    public DiseaseDetailsPage()
    {
        InitializeComponent();
    }

    protected override async Task<object> RetrieveDataAsync(bool refresh)
    {
        // Built from DiseaseId before the fetch, so an id of 42 gives ".../Details/42".
        Url = $"https://clinic.example/MobileApp/Diseases/Details/{DiseaseId}";
        var result = await DataService.Diseases.GetDiseaseDetails(DiseaseId, refresh);
        // Returns null when the service returns no result.
        return result?.Data;
    }

    protected override async Task NavigateAsync(object obj)
    {
        // The cast expects Data to hold a GetDiseaseDetails.Result.
        var data = (GetDiseaseDetails.Result)Data;

        if (obj is Controls.IconButtonCollectionItem item)
        {
            Common.Mobile.Abstractions.Routing.RouteData route = null;

            // Keys must match exactly, including case; any other key leaves route null and nothing
            // happens.
            switch (item.Key)
            {
                case "Departments":
                    route = Abstractions.AppConstants.Routing.GetDepartmentListByDisease(data.Id);
                    break;
                case "Diagnostics":
                    route = Abstractions.AppConstants.Routing.GetDiagnosticListByDisease(data.Id);
                    break;
                case "Therapies":
                    route = Abstractions.AppConstants.Routing.GetTherapyListByDisease(data.Id);
                    break;
                case "Operations":
                    route = Abstractions.AppConstants.Routing.GetOperationListByDisease(data.Id);
                    break;
                case "ImageGallery":
                    // This needs ImageGalleryId to have a value, because .Value throws when it is
                    // null.
                    route = Abstractions.AppConstants.Routing.GetImageGallery(data.ImageGalleryId.Value);
                    break;
                case "Articles":
                    route = Abstractions.AppConstants.Routing.GetArticleListByDisease(data.Id);
                    break;
                case "Opinions":
                    route = Abstractions.AppConstants.Routing.GetOpinionListByDisease(data.Id);
                    break;
            }

            if (route != null)
            {
                // The route's parameters are passed to Shell along with its URL.
                await Shell.Current.GoToAsync(route.Url, route.Parameters);
            }
        }
    }
}
