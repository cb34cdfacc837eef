/*
 * Loads a content text and the check-up list for the page, and routes a tapped check-up or the
 * "About" string to its own page while other taps go to the base page. RetrieveDataAsync sets
 * MainText before it returns the list.
 */
using Bririvo.Common.Mobile.Abstractions.Routing;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.CheckUps;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class CheckUpListPage : AppDetailsPage
{
    public CheckUpListPage()
    {
        InitializeComponent();
    }

    private string _mainText;
    public string MainText
    {
        // Stored in MainTextProperty so that bindings are notified when RetrieveDataAsync sets it.
        get => (string)GetValue(MainTextProperty);
        set => SetValue(MainTextProperty, value);
    }

    public static readonly BindableProperty MainTextProperty =
        BindableProperty.Create(
            nameof(MainText),
            typeof(string),
            typeof(CheckUpListPage));

    protected override async Task<object> RetrieveDataAsync(bool refresh)
    {
        // The same refresh flag goes to both calls, so a refresh reloads the text as well as the
        // list.
        var contentResult = await DataService.Contents.GetContentDetails(DataConstants.Contents.CheckUps_MainText, refresh);
        // A missing result or missing data leaves MainText null rather than throwing.
        MainText = contentResult?.Data?.Text;

        // Returns null when the service gives no result.
        return (await DataService.CheckUps.GetCheckUps(refresh))?.Data;
    }

    protected override async Task NavigateAsync(object obj)
    {
        // Stays null for anything that is neither a check-up nor the "About" string, and that
        // sends the object to the base handler.
        RouteData routeData = null;

        if (obj is CheckUpItem checkUp)
        {
            // The details route is keyed by the check-up's Id.
            routeData = AppConstants.Routing.GetCheckUpDetails(checkUp.Id);
        }
        else if (obj is string aboutStr && aboutStr == "About")
        {
            routeData = new RouteData("CheckUpAboutRoute");
        }

        if (routeData != null)
        {
            await Shell.Current.GoToAsync(routeData.Url, routeData.Parameters);
        }
        else
        {
            await base.NavigateAsync(obj);
        }
    }
}
