/*
 * Loads one video's details for the VideoId query parameter and turns taps on the page into Shell
 * navigation. RetrieveDataAsync fetches the details, sets the page URL and decides whether the
 * related-information bottom sheet is available. NavigateAsync reads the page's Data as the
 * details result, then maps an icon-button key or a social-network string to a route.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages;

using System;
using System.Threading.Tasks;
using Abstractions;
using Common;
using Common.Mobile.Abstractions.Routing;
using Controls;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Services.Data.Mobile.GALDEVAN.Abstractions;
using static Site.Api.Abstractions.Data.Videos;

[QueryProperty(nameof(VideoId), nameof(VideoId))]
public partial class VideoDetailsPage
{
    /// <summary>
    /// Filled from the navigation query parameter of the same name through the QueryProperty
    /// attribute, and used for both the page URL and the data request.
    /// </summary>
    public int VideoId { get; set; }

    public VideoDetailsPage()
    {
        InitializeComponent();
        BottomSheetTitle = "Связанная информация";
    }

    protected override async Task<object> RetrieveDataAsync(bool refresh)
    {
        Url = $"https://clinic.example/MobileApp/Videos/Details/{VideoId}";
        // The refresh flag is passed straight to the service, and the null-conditional makes a
        // null response give a null result.
        var result = (await DataService.Videos.GetVideoDetails(VideoId, refresh))?.Data;
        if (result is not null)
        {
            // True only if at least one related count is positive, so a video with all six counts
            // at zero gets no bottom sheet; a null result leaves the flag unchanged.
            BottomSheetEnabled = result is not null
                && (result.DepartmentCount > 0
                    || result.DiagnosticCount > 0
                    || result.DiseaseCount > 0
                    || result.EmployeeCount > 0
                    || result.OperationCount > 0
                    || result.TherapyCount > 0);
        }
        return result;
    }

    protected override async Task NavigateAsync(object obj)
    {
        // item.Id keys every list route built below.
        var item = (GetVideoDetails.Result)Data;

        RouteData? routing = null;

        switch (obj)
        {
            case IconButtonCollectionItem iconButton:
                // Keys must match exactly, and an unknown key leaves routing null.
                switch (iconButton.Key)
                {
                    case "Departments":
                        routing = AppConstants.Routing.GetDepartmentListByVideo(item.Id);
                        break;
                    case "Employees":
                        routing = AppConstants.Routing.GetEmployeeListByVideo(item.Id);
                        break;
                    case "Diagnostics":
                        routing = AppConstants.Routing.GetDiagnosticListByVideo(item.Id);
                        break;
                    case "Therapies":
                        routing = AppConstants.Routing.GetTherapyListByVideo(item.Id);
                        break;
                    case "Operations":
                        routing = AppConstants.Routing.GetOperationListByVideo(item.Id);
                        break;
                    case "Diseases":
                        routing = AppConstants.Routing.GetDiseaseListByVideo(item.Id);
                        break;
                }
                break;
            case string str:
                switch (str)
                {
                    case "Telegram":
                        routing = new("telegram");
                        break;
                    case "Vk":
                        routing = new("vk");
                        break;
                }
                break;
        }
        // When nothing matched, the tap does nothing.
        if (routing is not null)
        {
            await Shell.Current.GoToAsync(routing.Url, routing.Parameters);
        }
    }
}
