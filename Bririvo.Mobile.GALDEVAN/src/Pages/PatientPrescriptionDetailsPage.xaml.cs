/*
 * Shows one patient prescription list item that arrives through Shell navigation. The "listItem"
 * query attribute must be applied before RetrieveDataAsync runs, because loading reads ListItem
 * for the title, the employee id and the prescription object. Loading fetches the employee and all
 * prices, decides whether the state is shown, then caches and reads three status messages.
 * NavigateAsync opens the employee's details when it receives the string "Employee".
 */
namespace Bririvo.Mobile.GALDEVAN.Pages;

using Abstractions;
using Base;
using Controls;
using CommunityToolkit.Maui.Core;
using Maui.BindableProperty.Generator.Core;
using Services.Data.Mobile.GALDEVAN.Abstractions;
using static Services.Patients.Abstractions.PatientPrescription;
using static Site.Api.Abstractions.Data.Employees;
using static Site.Api.Abstractions.Data.Prices;

public partial class PatientPrescriptionDetailsPage : AppDetailsPage, IQueryAttributable
{
    [AutoBindable]
    private PatientDataListItem _listItem;

    [AutoBindable]
    private GetEmployeeDetails.Result _employee;

    [AutoBindable]
    private bool _stateIsVisible;

    [AutoBindable]
    private List<PriceItem> _prices;

    [AutoBindable]
    private string _pendingMessage;

    [AutoBindable]
    private string _completeMessage;

    [AutoBindable]
    private string _defectMessage;

    public PatientPrescriptionDetailsPage()
    {
        InitializeComponent();
    }
    
    /// <summary>
    /// The refresh flag is passed on to the employee and price lookups, and the item's own object
    /// is returned as the page data.
    /// </summary>
    protected override async Task<object> RetrieveDataAsync(bool refresh)
    {
        Title = ListItem.Title;

        // The cast throws if the item's object is not a PatientPrescriptionTitle.
        var title = (PatientPrescriptionTitle)ListItem.Object;

        // Without an employee id, Employee keeps whatever value it already had.
        if (ListItem.EmployeeId != null)
        {
            var employee = await DataService.Employees.GetEmployeeDetails(ListItem.EmployeeId.Value, refresh);
            Employee = employee?.Data;
        }

        var prices = await DataService.Prices.GetAllPrices(refresh);
        Prices = prices?.Data;

        // The state is shown when IsCompleted has any value, or when the item is a defect.
        StateIsVisible = title.IsCompleted != null || title.IsDefect;

        // All three message settings are cached in one call before each is read.
        await SettingService.EnsureSettingsCachedAsync(
            DataConstants.Settings.Patients_PendingMessage,
            DataConstants.Settings.Patients_CompleteMessage,
            DataConstants.Settings.Patients_DefectMessage);

        PendingMessage = await SettingService.GetSettingAsync<string>(
            DataConstants.Settings.Patients_PendingMessage, true);
        CompleteMessage = await SettingService.GetSettingAsync<string>(
            DataConstants.Settings.Patients_CompleteMessage, true);
        DefectMessage = await SettingService.GetSettingAsync<string>(
            DataConstants.Settings.Patients_DefectMessage, true);

        return ListItem.Object;
    }

    public void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        // The indexer throws if the query has no "listItem" key.
        ListItem = (PatientDataListItem)query["listItem"];
    }

    protected override async Task NavigateAsync(object obj)
    {
        string action = null;
        if (obj is string str)
        {
            action = str;
        }

        Common.Mobile.Abstractions.Routing.RouteData routeData = null;

        if (action == "Employee")
            routeData = AppConstants.Routing.GetEmployeeDetails(Employee.Id);

        // Any other action, or a non-string argument, leaves routeData null, so no navigation
        // happens.
        if (routeData != null)
            await Shell.Current.GoToAsync(routeData.Url, routeData.Parameters);
    }
}
