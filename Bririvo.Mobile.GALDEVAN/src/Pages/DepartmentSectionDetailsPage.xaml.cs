/*
 * Shows the details of one department section, chosen by a query parameter, by pairing a web page
 * address with data fetched from the data service. When loaded data arrives, its name becomes the
 * bottom sheet title. Tapping an icon button uses the button's key to open a list filtered by this
 * section.
 */
using System.Runtime.CompilerServices;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using static Bririvo.Site.Api.Abstractions.Data.Departments;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(SectionId), nameof(SectionId))]
public partial class DepartmentSectionDetailsPage : AppDetailsWebPage
{
    /// <summary>
    /// Filled from the SectionId query parameter during Shell navigation, and read in
    /// RetrieveDataAsync to build both the page address and the data request.
    /// </summary>
    public int SectionId { get; set; }

    public DepartmentSectionDetailsPage()
    {
        InitializeComponent();
    }

    /// <inheritdoc/>
    protected override async Task<object> RetrieveDataAsync(bool refresh)
    {
        // The address is rebuilt on every retrieval, so it always matches the current SectionId.
        Url = $"https://clinic.example/MobileApp/Departments/SectionDescription/{SectionId}";
        // Yields null when the service returns null, because the null-conditional operator stops
        // before reading Data.
        return (await DataService.Departments.GetDepartmentSectionDetails(SectionId, refresh))?.Data;
    }

    /// <inheritdoc/>
    protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        // Reacts only to changes of Data, and skips null, so the title is set only once a loaded
        // result exists.
        if (propertyName == nameof(Data) && Data != null)
        {
            BottomSheetTitle = ((GetDepartmentSectionDetails.Result)Data).Name;
        }
    }

    /// <inheritdoc/>
    protected override async Task NavigateAsync(object obj)
    {
        var data = (GetDepartmentSectionDetails.Result)Data!;

        if (obj is IconButtonCollectionItem item)
        {
            // Переход на в раздел с учетом заданных параметров.
            var routeData = item.Key switch
            {
                "Prices" => AppConstants.Routing.GetPriceListByDepartmentSection(data.Id),
                "Employees" => AppConstants.Routing.GetEmployeeListByDepartmentSection(data.Id),
                "Diagnostics" => AppConstants.Routing.GetDiagnosticListByDepartmentSection(data.Id),
                "Therapies" => AppConstants.Routing.GetTherapyListByDepartmentSection(data.Id),
                "Operations" => AppConstants.Routing.GetOperationListByDepartmentSection(data.Id),
                "Diseases" => AppConstants.Routing.GetDiseaseListByDepartmentSection(data.Id),
                "Articles" => AppConstants.Routing.GetArticleListByDepartmentSection(data.Id),
                _ => null
            };

            // Keys outside the listed ones map to null, so such taps are ignored.
            if (routeData != null)
            {
                await Shell.Current.GoToAsync(routeData.Url, routeData.Parameters);
            }
        }
    }
}
