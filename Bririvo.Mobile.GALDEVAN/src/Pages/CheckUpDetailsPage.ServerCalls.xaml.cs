/*
 * Loads and submits a check-up booking for the page. Page creation fetches the check-up, the
 * employees for its specialization and their schedules, then fills SelectedDateEmployees and
 * returns the patient contract to show. Returning from another page refreshes the visitor and the
 * contract under a page lock. Sending checks the chosen slot and client details, applies the
 * check-up, then navigates to the menu tab and shows the order number.
 */
using CommunityToolkit.Mvvm.Input;
using Bririvo.Common;
using Bririvo.Common.Mobile;
using Bririvo.Common.Mobile.Messages.Patients;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Mobile.GALDEVAN.Services.PatientDetailsPageModelServices;
using Bririvo.Mobile.GALDEVAN.views.PageModels;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Visitors.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.CheckUps;
using CheckUpDetailsPageModel = Bririvo.Mobile.GALDEVAN.Pages.PageModels.CheckUpDetailsPageModel;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(CheckUpId), nameof(CheckUpId))]
public partial class CheckUpDetailsPage : AppDetailsPage
{
    async Task<object> _OnPageCreationAsync(Page page, bool refresh)
    {
        // On refresh, pending work is cancelled before the new requests start.
        if(refresh)
        {
            _CancelRunningTasks();
        }

        var checkUpResult = await App.Server.DataCheckUpsMethods.GetCheckUps.CallAsync(new() { Id = PatchData.CheckUpId });
        var employeesResult = await App.Server.DataEmployeesMethods.GetEmployeesBySpecializationForCheckUp.CallAsync(new() { SpecializationId = PatchData.SpecializationId });

        // If either call fails, the page gets CheckUpNotFound instead of a contract, and the
        // schedule request is never made.
        if(!checkUpResult.IsOk() ||
            !employeesResult.IsOk())
        {
            return NotFoundType.CheckUpNotFound;
        }

        var schedulesResult = await App.Server.DataEmployeesMethods.GetEmployeeSchedulesForCheckUp.CallAsync(new() { EmployeeIds = employeesResult.Value.Employees.Select(o => o.Id).ToArray() });
        if(!schedulesResult.IsOk())
        {
            return NotFoundType.CheckUpNotFound;
        }

        var contract = App.Settings.CurrentPatientContract;

        // Each employee item gets only the schedule entries whose EmployeeId matches its own Id.
        // An employee with no entries keeps an empty Schedule.
        SelectedDateEmployees = new(employeesResult.Value.Employees.Select(employee =>
        {
            var res = new CheckUpDetailsPageModelEmployeeItem(employee);
            IEnumerable<CheckUpDetailsPageModelScheduleItem> schedules = schedulesResult.Value.Schedules
                .Where(o => o.EmployeeId == employee.Id)
                .Select(o => new CheckUpDetailsPageModelScheduleItem()
                {
                    EmployeeId = employee.Id,
                    FromDate = o.FromDate
                });
            res.Schedule.AddRange(schedules);
            return res;
        }));

        // The settings contract wins whenever the value read above is not null. Otherwise the
        // converted PatchData contract is used. If that is also missing, the settings value is
        // returned again.
        return contract is null ? PatchData.PatientContract?.ToPatientContract() ?? App.Settings.CurrentPatientContract : App.Settings.CurrentPatientContract;
    }

    async Task _OnStatePopAsync(object state)
    {
        if(state is not TabPage tabPage)
        {
            return;
        }

        // The lock is held until the method returns, so the assignment below runs under it.
        await using var _ = await TryLockPageByTokenAsync(tabPage);

        var visitorTask = App.Server.UsersVisitorsMethods.GetVisitor.CallAsync(new());
        var patientContractTask = PatientContractPickerPageModelService.RefreshPatientContractAsync();
        // Both requests run at once. The result is set only if the GetVisitor call succeeds.
        await Task.WhenAll(visitorTask, patientContractTask);
        (var contractResult, var visitor) = (visitorTask.Result, patientContractTask.Result);
        if(!contractResult.IsOk())
        {
            return;
        }

        ((CheckUpDetailsPageModel)tabPage.PageModel).PatientContract = visitor!;
    }

    async Task _OnSend()
    {
        await using var _ = TryLockPage();
        
        // A slot is always required. Typed first and last names are required only when no patient
        // contract is loaded.
        if(SelectedSchedule is null ||
            PatientContract is null && string.IsNullOrWhiteSpace(LastNameText) ||
            PatientContract is null && string.IsNullOrWhiteSpace(FirstNameText))
        {
            return;
        }

        var checkupResult = await App.Server.DataCheckUpsMethods.ApplyCheckUp.CallAsync(new ApplyCheckUp.Parameters()
        {
            CheckUpId = PatchData.CheckUpId,
            EmployeeId = SelectedSchedule.EmployeeId,
            FromDate = SelectedSchedule.FromDate,
            Client = new()
            {
                LastName = PatientContract?.Card.LastName ?? LastNameText!,
                FirstName = PatientContract?.Card.FirstName ?? FirstNameText!,
                MiddleName = PatientContract?.Card.MiddleName ?? (string.IsNullOrWhiteSpace(MiddleNameText) ? null : MiddleNameText),
                Phone = PatientContract?.Card.Phone ?? (string.IsNullOrWhiteSpace(PhoneText) ? null : (PhoneText.StartsWith('7') ? ('+' + PhoneText) : PhoneText))
            }
        });
        // On failure the method returns with no message and the page stays open.
        if(!checkupResult.IsOk())
        {
            return;
        }

        // Navigation happens first. The success dialog then shows the server's OrderNumber.
        await Navigation.GoToAsync($"{TabPage.TabPageShellRoute}?{TabPage.RootPageRouteKey}={MenuPage.MenuPageShellRoute}");
        await App.Messager.SendAsync(new DialogTopPageMessage(this, DialogTopPageMessageCommand.Show, string.Format(App.Culture, App.Localization.CheckUpDetailsPage_SentMessage_Text, checkupResult.Value.OrderNumber), ResultMessage));
    }

    void _CancelRunningTasks()
    {
        _Cancel();
    }
}
