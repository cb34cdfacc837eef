/*
 * Shows the details of one diagnostic. Shell binds the DiagnosticId query parameter to a property.
 * RetrieveDataAsync uses that id to set the page Url and fetch the details through the diagnostics
 * data service. NavigateAsync maps the key of a tapped icon button to a route built from the
 * loaded result, then navigates there with Shell.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(DiagnosticId), nameof(DiagnosticId))]
public partial class DiagnosticDetailsPage
{
    /// <summary>
    /// Filled from the query parameter of the same name; both the Url and the service request are
    /// built from it.
    /// </summary>
    public int DiagnosticId { get; set; }

    public DiagnosticDetailsPage()
    {
        InitializeComponent();
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        Url = $"https://clinic.example/MobileApp/Diagnostics/Details/{DiagnosticId}";
        // The null-conditional yields null when the service returns no response; refresh is passed
        // through unchanged.
        return (await DataService.Diagnostics.GetDiagnosticDetails(DiagnosticId, refresh))?.Data;
    }

    protected override async Task NavigateAsync(object obj)
    {
        // The cast requires Data to hold the details result; any other type throws
        // InvalidCastException.
        var model = (Site.Api.Abstractions.Data.Diagnostics.GetDiagnosticDetails.Result)Data!;

        if (obj is IconButtonCollectionItem item)
        {
            Common.Mobile.Abstractions.Routing.RouteData? routeData = null;
            // Keys not listed here leave routeData null, so no navigation happens.
            switch (item.Key)
            {
                case "Department":
                    routeData = AppConstants.Routing.GetDepartmentDetails(model.DepartmentId);
                    break;
                case "BasedOnDepartment":
                    // Both this key and ImageGallery read a nullable id with .Value, so they need
                    // that id set; otherwise InvalidOperationException is thrown.
                    routeData = AppConstants.Routing.GetDepartmentDetails(model.BasedOnDepartmentId!.Value);
                    break;
                case "Prices":
                    routeData = AppConstants.Routing.GetPriceListByDiagnostic(model.Id);
                    break;
                case "Equipments":
                    routeData = AppConstants.Routing.GetEquipmentListByDiagnostic(model.Id);
                    break;
                case "Diseases":
                    routeData = AppConstants.Routing.GetDiseaseListByDiagnostic(model.Id);
                    break;
                case "ImageGallery":
                    routeData = AppConstants.Routing.GetImageGallery(model.ImageGalleryId!.Value);
                    break;
                case "Videos":
                    routeData = AppConstants.Routing.GetVideoListByDiagnostic(model.Id);
                    break;
                case "Articles":
                    routeData = AppConstants.Routing.GetArticleListByDiagnostic(model.Id);
                    break;
                case "Opinions":
                    routeData = AppConstants.Routing.GetOpinionListByDiagnostic(model.Id);
                    break;
            }

            if (routeData is not null)
                await Shell.Current.GoToAsync(routeData.Url, routeData.Parameters);
        }
    }
}
