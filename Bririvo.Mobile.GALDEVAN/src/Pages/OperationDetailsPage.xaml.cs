/*
 * Shows the details of one operation, chosen by the OperationId navigation query value.
 * RetrieveDataAsync points the page's Url at that operation and loads its data through
 * DataService. NavigateAsync turns a tapped icon-button key into a route built from that data and
 * navigates to it with Shell.
 */
using Bririvo.Common.Mobile.Abstractions.Routing;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using static Bririvo.Site.Api.Abstractions.Data.Operations;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(OperationId), "OperationId")]
public partial class OperationDetailsPage : AppDetailsWebPage
{
    /// <summary>
    /// Filled from the "OperationId" navigation query value through the QueryProperty attribute.
    /// </summary>
    public int OperationId { get; set; }

    public OperationDetailsPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Sets Url from OperationId before fetching, passes refresh through to the service, and
    /// returns the response's Data, or null when the response is null.
    /// </summary>
    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        Url = $"https://clinic.example/MobileApp/Operations/Details/{OperationId}";

        return (await DataService.Operations.GetOperationDetails(OperationId, refresh))?.Data;
    }

    protected override async Task NavigateAsync(object obj)
    {
        // Expects Data to hold a GetOperationDetails.Result; any other non-null type makes this
        // cast throw.
        var data = (GetOperationDetails.Result)Data;

        if (obj is IconButtonCollectionItem item)
        {
            RouteData? url = null;

            // Matching is case-sensitive, and an unknown key leaves url null, so nothing happens.
            switch (item.Key)
            {
                case "Department":
                    url = AppConstants.Routing.GetDepartmentDetails(data.DepartmentId);
                    break;

                case "BasedOnDepartment":
                    // Requires BasedOnDepartmentId to have a value; reading Value on null throws
                    // InvalidOperationException.
                    url = AppConstants.Routing.GetDepartmentDetails(data.BasedOnDepartmentId!.Value);
                    break;

                case "Prices":
                    url = AppConstants.Routing.GetPriceListByOperation(data.Id);
                    break;

                case "Employees":
                    url = AppConstants.Routing.GetEmployeeListByOperation(data.Id);
                    break;

                case "Equipments":
                    url = AppConstants.Routing.GetEquipmentListByOperation(data.Id);
                    break;

                case "Diseases":
                    url = AppConstants.Routing.GetDiseaseListByOperation(data.Id);
                    break;

                case "ImageGallery":
                    // Like the case above, this requires ImageGalleryId to have a value.
                    url = AppConstants.Routing.GetImageGallery(data.ImageGalleryId!.Value);
                    break;

                case "Videos":
                    url = AppConstants.Routing.GetVideoListByOperation(data.Id);
                    break;

                case "Articles":
                    url = AppConstants.Routing.GetArticleListByOperation(data.Id);
                    break;

                case "Opinions":
                    url = AppConstants.Routing.GetOpinionListByOperation(data.Id);
                    break;
            }

            if (url is not null)
            {
                // Navigates with the route's URL and its parameters through the current Shell.
                await Shell.Current.GoToAsync(url.Url, url.Parameters!);
            }
        }
    }
}
