/*
 * Shows one equipment record in a web-backed details page. Shell sets EquipmentId from the query
 * string, and RetrieveDataAsync uses it to set the page Url and fetch the details. NavigateAsync
 * casts Data to the details result and turns a tapped icon button into a route.
 */
using Bririvo.Common.Mobile.Abstractions.Routing;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using static Bririvo.Site.Api.Abstractions.Data.Equipments;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(EquipmentId), nameof(EquipmentId))]
public partial class EquipmentDetailsPage : AppDetailsWebPage
{
    /// <summary>
    /// Shell fills this from the query parameter of the same name, so it must be set before
    /// RetrieveDataAsync runs.
    /// </summary>
    public int EquipmentId { get; set; }

    public EquipmentDetailsPage()
    {
        InitializeComponent();

        BottomSheetTitle = "Используется в...";
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        Url = $"https://portal.example/MobileApp/Equipment/Details/{EquipmentId}";
        // A null response yields null instead of throwing.
        var response = await DataService.Equipments.GetEquipmentDetails(EquipmentId, refresh);
        return response?.Data;
    }

    protected override async Task NavigateAsync(object obj)
    {
        GetEquipmentDetails.Result item = (GetEquipmentDetails.Result)Data;

        if (obj is IconButtonCollectionItem collectionItem)
        {
            RouteData? route = null;

            // Keys not listed here leave route null, so the tap does nothing.
            switch (collectionItem.Key)
            {
                case "Department":
                    route = AppConstants.Routing.GetDepartmentDetails(item.DepartmentId);
                    break;

                case "Diagnostics":
                    route = AppConstants.Routing.GetDiagnosticListByEquipment(item.Id);
                    break;

                case "Therapies":
                    route = AppConstants.Routing.GetTherapyListByEquipment(item.Id);
                    break;

                case "Operations":
                    route = AppConstants.Routing.GetOperationListByEquipment(item.Id);
                    break;

                case "ImageGallery":
                    // This assumes ImageGalleryId has a value whenever the ImageGallery key is
                    // offered.
                    route = AppConstants.Routing.GetImageGallery(item.ImageGalleryId!.Value);
                    break;
            }

            if (route != null)
            {
                await Shell.Current.GoToAsync(route.Url, route.Parameters);
            }
        }
    }
}
