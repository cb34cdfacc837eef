/*
 * Shows one patient opinion as a web page and lets the user jump to lists linked to it. Retrieval
 * points the page at the opinion's text address, fetches its details and enables the bottom sheet
 * only when related departments or employees exist. Navigation then maps an item's key to a list
 * route built from the fetched opinion's Id.
 */
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using static Bririvo.Site.Api.Abstractions.Data.Opinions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(OpinionId), "OpinionId")]
public partial class OpinionDetailsPage : AppDetailsWebPage
{
    public int OpinionId { get; set; }
    public OpinionDetailsPage()
    {
        InitializeComponent();
        BottomSheetTitle = "Этот отзыв об...";
    }
    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        Url = @$"https://hospital.example/MobileApp/Opinions/Text/{OpinionId}";
        var data = (await DataService.Opinions.GetOpinionDetails(OpinionId, refresh))?.Data;
        // If data is null, both lifted comparisons yield false, so the sheet stays disabled.
        BottomSheetEnabled = (data?.DepartmentCount > 0 || data?.EmployeeCount > 0);
        return data;
    }
    protected override async Task NavigateAsync(object obj)
    {
        var result = (GetOpinionDetails.Result)Data!;
        if (obj is IconButtonCollectionItem item)
        {
            // Keys other than "Departments" and "Employees" give null, so no navigation happens.
            var route = item.Key switch
            {
                "Departments" => AppConstants.Routing.GetDepartmentListByOpinion(result.Id),
                "Employees" => AppConstants.Routing.GetEmployeeListByOpinion(result.Id),
                _ => null
            };

            if (route != null)
            {
                await Shell.Current.GoToAsync(route.Url, route.Parameters);
            }
        }
    }
}
