/*
 * Shows the details of one patient data record that arrives through Shell navigation query
 * attributes. The page picks a layout template that matches the record's runtime type and loads
 * related data: the responsible employee, a pending or warning message from settings, and lab
 * parameters grouped by name. ApplyQueryAttributes has to run before RetrieveDataAsync, because
 * the latter dereferences ListItem straight away. NavigateAsync handles two actions, opening the
 * employee's page and sharing. Sharing downloads the PDF that matches CategoryType and hands it to
 * the device share service under a generated file name.
 */
using Bririvo.Common;
using Bririvo.Common.Extensions;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.Model;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;
using CommunityToolkit.Mvvm.Messaging;
using Bririvo.Common.Mobile.Messages;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class PatientDataCategoryDetailsPage : AppDetailsPage, IQueryAttributable
{
    /// <summary>
    /// Keys looked up in this page's Resources by SetDetailsControlTemplate; a key that is not
    /// defined there makes the lookup fail when the page loads.
    /// </summary>
    private const string DEFAULT_CONTROL_TEMPLATE = "DefaultControlTemplate";
    private const string HISTOLOGY_CONTROL_TEMPLATE = "HistologyControlTemplate";
    private const string LABORATORY_CONTROL_TEMPLATE = "LaboratoryControlTemplate";

    private PatientDataListItem _listItem;
    private PatientDataCategoryType _categoryType;
    private ControlTemplate _detailsControlTemplate;
    private Site.Api.Abstractions.Data.Employees.GetEmployeeDetails.Result _employee;
    private bool _isShareEnabled;
    private bool _isShareBusy;
    private bool _showDevice;
    private string _pendingMessage;
    private string _warningMessage;
    private List<TitleGroup> _laboratoryGroups;

    public PatientDataListItem ListItem
    {
        get => _listItem;
        set => SetProperty(ref _listItem, value);
    }

    public PatientDataCategoryType CategoryType
    {
        get => _categoryType;
        set => SetProperty(ref _categoryType, value);
    }

    public ControlTemplate DetailsControlTemplate
    {
        get => _detailsControlTemplate;
        set => SetProperty(ref _detailsControlTemplate, value);
    }

    public Site.Api.Abstractions.Data.Employees.GetEmployeeDetails.Result Employee
    {
        get => _employee;
        set => SetProperty(ref _employee, value);
    }

    public bool IsShareEnabled
    {
        get => _isShareEnabled;
        set => SetProperty(ref _isShareEnabled, value);
    }

    public bool IsShareBusy
    {
        get => _isShareBusy;
        set => SetProperty(ref _isShareBusy, value);
    }

    public bool ShowDevice
    {
        get => _showDevice;
        set => SetProperty(ref _showDevice, value);
    }

    public string PendingMessage
    {
        get => _pendingMessage;
        set => SetProperty(ref _pendingMessage, value);
    }

    public string WarningMessage
    {
        get => _warningMessage;
        set => SetProperty(ref _warningMessage, value);
    }

    public List<TitleGroup> LaboratoryGroups
    {
        get => _laboratoryGroups;
        set => SetProperty(ref _laboratoryGroups, value);
    }

    public PatientDataCategoryDetailsPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Assigns the value and raises PropertyChanged on every call, even when the value is
    /// unchanged; CallerMemberName supplies the calling property's name so bindings refresh.
    /// </summary>
    private void SetProperty<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
        field = value;
        OnPropertyChanged(propertyName);
    }

    /// <summary>
    /// Fills the page state from ListItem and returns the record object itself as the loaded data;
    /// each type check below only adds state for its own record kind.
    /// </summary>
    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        Title = ListItem.Title;

        // Chosen before any await, so the matching layout is in place while the remaining data
        // loads.
        SetDetailsControlTemplate();

        if (ListItem.EmployeeId is not null)
        {
            // A null result or null Data leaves Employee null; records without an EmployeeId keep
            // whatever Employee already held.
            var employeeResult = await DataService.Employees.GetEmployeeDetails(ListItem.EmployeeId.Value, refresh);

            Employee = employeeResult?.Data;
        }

        if (ListItem.Object is PatientDeviceStudy device)
        {
            // ShowDevice is set only for device studies, and it is true only when a device name is
            // present.
            ShowDevice = device.DeviceName is not null;
        }

        if (ListItem.Object is PatientHistologyStudy histologyStudy)
        {
            // The pending message is fetched only while the histology study has no EndDate.
            if (!histologyStudy.EndDate.HasValue)
            {
                PendingMessage = await SettingService.GetSettingAsync<string>(
                    DataConstants.Settings.Patients_PendingMessage, true);
            }
        }

        if (ListItem.Object is PatientLabStudy labStudy)
        {
            var groups = new List<TitleGroup>();
            // A null group name becomes an empty string, so all ungrouped parameters share one
            // group titled with an empty string.
            var groupNames = labStudy.Parameters
                .Select(o => o.GroupName ?? string.Empty)
                .Distinct();

            foreach (var groupName in groupNames)
            {
                var group = new TitleGroup(groupName);

                groups.Add(group);

                // Rescans every parameter for each group, so order within a group follows the
                // original list. For example, groups A, null, A, B give A with the first and third
                // parameters, an empty-titled group with the second, and B with the fourth.
                var parameters = labStudy.Parameters
                    .Where(o => (o.GroupName ?? string.Empty) == groupName);

                foreach (var parameter in parameters)
                {
                    group.Add(parameter);
                }
            }

            // Assigned only after the list is complete, so bindings see one finished collection.
            LaboratoryGroups = groups;

            WarningMessage = await SettingService.GetSettingAsync<string>(
                DataConstants.Settings.Patients_LaboratoryWarningMessage, true);
        }

        // Sharing is enabled for every record type, and for a manipulation only when it has at
        // least one parameter.
        IsShareEnabled = ListItem.Object is not PatientManipulation manipulation || manipulation.Parameters.Any();

        return ListItem.Object;
    }

    /// <summary>
    /// Both keys must be present with the right types; a missing key or a wrong type throws here.
    /// </summary>
    public void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        ListItem = (PatientDataListItem)query["listItem"];
        CategoryType = (PatientDataCategoryType)query["dataCategory"];
    }

    protected override async Task NavigateAsync(object obj)
    {
        // A command parameter that is not a string leaves name null, which matches no case, so
        // nothing happens.
        var name = default(string);

        if (obj is string s)
        {
            name = s;
        }

        var route = default(Common.Mobile.Abstractions.Routing.RouteData);

        switch (name)
        {
            case nameof(Employee):
                // Relies on Employee having been loaded; a record without an employee has a null
                // Employee here.
                route = AppConstants.Routing.GetEmployeeDetails(Employee.Id);
                break;
            case "Share":
                // In demo mode a warning is shown and sharing is skipped entirely.
                if (PatientService.GetIsDemoMode())
                {
                    WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData("Данная функция недоступна в демонстрационном режиме.") { Title = "Демо-режим" }));
                    return;
                }
                else
                {
                    await ShareAsync();
                }
                break;
        }

        // Only the Employee case sets a route; sharing finishes above without navigating.
        if (route is not null)
        {
            await Shell.Current.GoToAsync(route.Url, route.Parameters);
        }
    }

    private void SetDetailsControlTemplate()
    {
        // Switches on the record's runtime type; consultations, device studies and manipulations
        // all use the default template.
        switch (ListItem.Object)
        {
            case PatientHistologyStudy:
                DetailsControlTemplate = (ControlTemplate)this.Resources[HISTOLOGY_CONTROL_TEMPLATE];
                break;
            case PatientLabStudy:
                DetailsControlTemplate = (ControlTemplate)this.Resources[LABORATORY_CONTROL_TEMPLATE];
                break;
            default:
                DetailsControlTemplate = (ControlTemplate)this.Resources[DEFAULT_CONTROL_TEMPLATE];
                break;
        }
    }

    private async Task ShareAsync()
    {
        // The contract supplies the Id for every PDF request, and the anonymized name and card
        // number for the file name.
        var contract = await PatientService.GetCurrentContractAsync();

        Guid id = Guid.Empty;
        string custom = string.Empty;
        // The PDF request's task is handed unawaited to ShareFileAsync, which receives it together
        // with the busy callbacks.
        Task<byte[]> file = null;

        // CategoryType decides how Data is cast and which PDF endpoint is called, so it must agree
        // with the record's actual type or the cast throws.
        switch (CategoryType)
        {
            case PatientDataCategoryType.Consultation:
                id = ((PatientConsultation)Data).Id;
                file = DataService.Patients.GetPatientConsultationPdf(contract.Id, id);
                break;
            case PatientDataCategoryType.Endoscopy:
                id = ((PatientDeviceStudy)Data).Id;
                file = DataService.Patients.GetPatientEndoscopyStudyPdf(contract.Id, id);
                break;
            case PatientDataCategoryType.Functional:
                id = ((PatientDeviceStudy)Data).Id;
                file = DataService.Patients.GetPatientFunctionalStudyPdf(contract.Id, id);
                break;
            case PatientDataCategoryType.Histology:
                id = ((PatientHistologyStudy)Data).Id;
                file = DataService.Patients.GetPatientHistologyStudyPdf(contract.Id, id);
                break;
            case PatientDataCategoryType.Laboratory:
                var labData = (PatientLabStudy)Data;
                // Lab studies are requested by name and date, not by Id, and that pair also forms
                // the custom file-name part.
                custom = $"{labData.Name}_{labData.Date:d}";
                file = DataService.Patients.GetPatientLabStudyPdf(contract.Id, labData.Name, labData.Date);
                break;
            case PatientDataCategoryType.Manipulation:
                var manData = (PatientManipulation)Data;
                custom = $"{manData.Date:d}";
                file = DataService.Patients.GetPatientManipulationPdf(contract.Id, manData.Id);
                break;
            case PatientDataCategoryType.Ray:
                id = ((PatientDeviceStudy)Data).Id;
                file = DataService.Patients.GetPatientRayStudyPdf(contract.Id, id);
                break;
        }

        // Falls back to the record Id for categories that set no custom part; a manipulation also
        // reaches this fallback if its date formats to an empty string.
        if (string.IsNullOrEmpty(custom))
        {
            custom = id.ToString();
        }

        // The cached file name combines the record title, the contract's anonymized name and card
        // number, and the custom part, and is passed through ToValidFileName. The callbacks set
        // IsShareBusy while sharing and send any error text as a warning message.
        await DeviceService.ShareFileAsync(
            Path.Combine(FileSystem.CacheDirectory,
                $"{ListItem.Title.GetChunk(50)}--{contract.AnonymizedName}_({contract.Card})--{custom}.pdf".ToValidFileName()),
            file,
            () => IsShareBusy = true,
            () => IsShareBusy = false,
            error => WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData(error) { Title = "Ошибка" })));
    }
}
