/*
 * Loads the data for a check-up booking page and then submits the booking. RefreshAsync resets the
 * page, reads the visitor and patient contract, finds the check-up matching CheckUpId, and loads
 * the employees for its specialization and their free slots. It builds per-employee slot lists and
 * the calendar from them, caches the agreement settings, and prefills the contact fields.
 * ProceedAsync runs after the user picks a slot in SelectedSchedule. It validates the page, then
 * books through the contract or, without one, through the entered name and phone, and reports the
 * outcome.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Common.Mobile.Messages.Patients;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Settings.Mobile.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.CheckUps;
using GetEmployeesBySpecializationForCheckUpResult = Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployeesBySpecializationForCheckUp.Result;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using GetEmployeeSchedulesForCheckUpResult = Bririvo.Site.Api.Abstractions.Data.Employees.GetEmployeeSchedulesForCheckUp.Result;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class CheckUpDetailsPage : AppDetailsPage
{
    public async Task<object?> RefreshAsync(bool refresh)
    {
        // Clearing the selection and employee lists first keeps slots from an earlier refresh from
        // carrying over into this one.
        CurrentState = STATE_DEFAULT;
        _visitor = await VisitorService.GetVisitorAsync();
        PatientContract = await PatientService.GetCurrentContractAsync();
        SelectedDateEmployees.Clear();
        SelectedSchedule = null;
        _employees.Clear();
        // The loading text is set through the main thread because this method continues after
        // awaits.
        MainThread.BeginInvokeOnMainThread(() => LoadingMessage = "Загружаем расписание...");
        var checkUpsResult = await DataService.CheckUps.GetCheckUps(refresh: refresh);
        var checkUp = checkUpsResult?.Data?.FirstOrDefault(o => o.Id == CheckUpId);
        // Returns null, without building the calendar, when the check-ups result is missing, no
        // check-up has this CheckUpId, or booking is not allowed for it.
        if (!(checkUp?.IsAppointmentAllowed ?? false)) return null;
        // A bookable check-up has a specialization (IsAppointmentAllowed requires it).
        var employeesResult = await DataService.Employees.GetEmployeesBySpecializationForCheckUp(checkUp.SpecializationId!.Value, refresh: refresh);
        GetEmployeesBySpecializationForCheckUpResult? employees = employeesResult.Data;
        List<DateTime> employeesDates = new();
        // With no employees, employeesDates stays empty and the calendar is still initialised,
        // with no days.
        if (employees?.Any() == true)
        {
            var schedulesResult = await DataService.Employees.GetEmployeeSchedulesForCheckUp(
                employees.Select(o => o.Id).ToArray(), refresh: refresh);
            GetEmployeeSchedulesForCheckUpResult? schedules = schedulesResult.Data;
            foreach (var employee in employees)
            {
                var item = new CheckUpDetailsPageModelEmployeeItem
                {
                    Employee = employee
                };
                if (schedules != null && schedules.Any())
                {
                    // Each employee gets only the slots whose EmployeeId matches. For example, two
                    // slots for employee A and one for B give A two items and B one.
                    item.Schedules.AddRange(schedules.Where(o => o.EmployeeId == employee.Id)
                        .Select(o => new CheckUpDetailsPageModelScheduleItem
                        {
                            EmployeeId = employee.Id,
                            FromDate = o.FromDate
                        }));
                }
                _employees.Add(item);
            }
            if (schedules != null && schedules.Any())
            {
                // Slots are reduced to their calendar day and de-duplicated. So slots at 10:00 and
                // 11:00 on the same day give one calendar date.
                employeesDates = schedules
                    .Select(o => o.FromDate.Date)
                    .Distinct()
                    .ToList();
            }
        }
        InitCalendar(employeesDates);
        var settingIds = new List<Guid>()
        {
            DataConstants.Settings.Appointments_Services,
            DataConstants.Settings.Appointments_CovidAgreementEnabled,
            DataConstants.Settings.Appointments_NoSelectedItemsText
        };
        settingIds.AddRange(appointmentMemoAgreement.GetSettingIds());
        settingIds.AddRange(noCovidAgreement.GetSettingIds());
        settingIds.AddRange(personalDataAgreement.GetSettingIds());
        // All setting ids, including those each agreement control reports, are cached in one call
        // before the agreements are enabled.
        await SettingService.EnsureSettingsCachedAsync(settingIds.ToArray());
        if (!appointmentMemoAgreement.IsVisible)
            appointmentMemoAgreement.EnableAsync();
        // The personal data agreement is offered only to visitors without a patient contract.
        if (!personalDataAgreement.IsVisible && PatientContract == null)
            personalDataAgreement.EnableAsync();
        // The COVID agreement is enabled unless the setting is explicitly false. When the setting
        // is absent, the default of true applies.
        if (!noCovidAgreement.IsVisible && await SettingService.GetSettingAsync(DataConstants.Settings.Appointments_CovidAgreementEnabled, defaultValue: true))
        {
            noCovidAgreement.EnableAsync();
        }
        LastNameText = _visitor.LastName;
        FirstNameText = _visitor.FirstName;
        MiddleNameText = _visitor.MiddleName;
        // The signed-in user's confirmed phone takes precedence over the visitor's last confirmed
        // phone.
        PhoneText = (UserService.User?.ConfirmedPhone ?? _visitor.LastConfirmedPhone)?.ToReadableString(true);
        LoadingMessage = null;
        return checkUp;
    }

    async Task ProceedAsync()
    {
        if (SelectedSchedule == null)
        {
            await DisplayAlert("Выберите время", "Необходимо выбрать дату и время визита на первичную консультацию.", "Хорошо");
            return;
        }
        // Only visitors without a contract have the typed names saved to the visitor record, since
        // those names are sent with the booking.
        if (PatientContract == null)
        {
            var visitor = await VisitorService.GetVisitorAsync();
            visitor.LastName = LastNameText;
            visitor.FirstName = FirstNameText;
            visitor.MiddleName = MiddleNameText;
            await VisitorService.SaveVisitorAsync();
        }
        string noCovidError;
        // The agreement is validated before phone confirmation, so an invalid agreement stops the
        // flow without asking for a confirmation.
        if (!noCovidAgreement.IsValid(out noCovidError))
        {
            WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData(noCovidError)));
            return;
        }
        if (PatientContract == null)
        {
            var phoneConfirmationResult = await phoneEntry.ConfirmAsync();
            if (!phoneConfirmationResult.Data)
            {
                WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData(phoneConfirmationResult.UserErrorMessage)));
                return;
            }
        }
        const string defaultError = "При отправке заявки возникла неизвестная ошибка. Пожалуйста, проверьте подключение к интернету и попробуйте отправить заявку еще раз.";
        // The finally block restores the default visual state on success, failure or exception.
        SetVisualState(AppPageVisualState.Loading);
        try
        {
            Bririvo.Common.MethodResult<bool>? result;
            // Patients with a contract are booked by patient id. Everyone else is booked by name
            // and phone parsed from PhoneText.
            if (PatientContract != null)
            {
                result = await DataService.Appointments.AddCheckUpAppointment(
                    checkUpId: CheckUpId,
                    patientId: PatientContract.Id,
                    employeeId: SelectedSchedule.EmployeeId,
                    time: SelectedSchedule.FromDate);
            }
            else
            {
                _ = Bririvo.Common.PhoneNumber.TryCreate(PhoneText, out var phoneNumber);
                result = await DataService.Appointments.AddCheckUpAppointment(
                    checkUpId: CheckUpId,
                    firstName: FirstNameText,
                    middleName: MiddleNameText,
                    lastName: LastNameText,
                    phone: phoneNumber,
                    employeeId: SelectedSchedule.EmployeeId,
                    time: SelectedSchedule.FromDate);
            }
            // Success requires Data to be true. The page then switches to the result state and
            // scrolls to the top so the message is seen.
            if (result?.Data == true)
            {
                ResultMessage = result.UserInfoMessage;
                CurrentState = STATE_RESULT;
                await GetDetailsPageScrollView().ScrollToAsync(0, 0, false);
            }
            else
            {
                // If the service returned no error text, or no result at all, the generic error is
                // shown.
                WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData(result?.UserErrorMessage ?? defaultError)));
            }
        }
        catch (Exception)
        {
            WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData(defaultError)));
        }
        finally
        {
            SetVisualState(AppPageVisualState.Default);
        }
    }
}
