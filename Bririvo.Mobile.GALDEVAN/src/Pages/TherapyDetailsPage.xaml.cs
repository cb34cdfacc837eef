/*
 * A .NET MAUI Shell page that shows one therapy's details. Shell fills TherapyId from the
 * navigation query. RetrieveDataAsync then sets the page's web Url and fetches the therapy details
 * from the data service. NavigateAsync reads the loaded data, turns a tapped icon button's key
 * into a route and navigates to it through Shell.
 */
using Bririvo.Common.Mobile.Abstractions.Routing;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using static Bririvo.Site.Api.Abstractions.Data.Therapies;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(TherapyId), nameof(TherapyId))]
public partial class TherapyDetailsPage : AppDetailsWebPage
{
    /// <summary>
    /// Set by Shell from the query parameter of the same name, so it must hold a value before
    /// RetrieveDataAsync runs.
    /// </summary>
    public int TherapyId { get; set; }

    public TherapyDetailsPage()
    {
        InitializeComponent();
    }

    protected override async Task<object> RetrieveDataAsync(bool refresh)
    {
        // Url is set before the awaited fetch, so it follows the current TherapyId even if the
        // fetch fails.
        Url = $"https://clinic.example/MobileApp/Therapies/Details/{TherapyId}";
        var result = await DataService.Therapies.GetTherapyDetails(TherapyId, refresh);
        // A null response yields null rather than throwing.
        return result?.Data;
    }

    protected override async Task NavigateAsync(object? obj)
    {
        // The cast expects Data to hold the details result type loaded by RetrieveDataAsync.
        var details = (GetTherapyDetails.Result)Data!;
        if (obj is IconButtonCollectionItem item)
        {
            RouteData? data = null;
            switch (item.Key)
            {
                case "Department":
                    data = AppConstants.Routing.GetDepartmentDetails(details.DepartmentId);
                    break;
                case "BasedOnDepartment":
                    // Value requires a based-on department id; a null id throws
                    // InvalidOperationException here.
                    data = AppConstants.Routing.GetDepartmentDetails(details.BasedOnDepartmentId!.Value);
                    break;
                case "Prices":
                    data = AppConstants.Routing.GetPriceListByTherapy(details.Id);
                    break;
                case "Equipments":
                    data = AppConstants.Routing.GetEquipmentListByTherapy(details.Id);
                    break;
                case "Diseases":
                    data = AppConstants.Routing.GetDiseaseListByTherapy(details.Id);
                    break;
                case "ImageGallery":
                    data = AppConstants.Routing.GetImageGallery(details.ImageGalleryId!.Value);
                    break;
                case "Videos":
                    data = AppConstants.Routing.GetVideoListByTherapy(details.Id);
                    break;
                case "Articles":
                    data = AppConstants.Routing.GetArticleListByTherapy(details.Id);
                    break;
                case "Opinions":
                    data = AppConstants.Routing.GetOpinionListByTherapy(details.Id);
                    break;
            }
            // Keys not listed in the switch leave data null, so the tap does nothing.
            if (data != null)
            {
                await Shell.Current.GoToAsync(data.Url, data.Parameters);
            }
        }
    }
}
