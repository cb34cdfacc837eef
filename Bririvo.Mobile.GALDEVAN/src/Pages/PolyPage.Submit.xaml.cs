/*
 * Submits the page's appointment request. For a guest without a patient contract, it first stores
 * the typed names on the visitor. It then checks the agreement and asks the user to confirm when
 * schedule selection is missing or partial. A guest must also confirm the phone number. The
 * request is sent as a scheduled or a manual appointment. On success the cart is cleared and the
 * page switches to its result state; otherwise a warning message is broadcast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls;
using Bririvo.Common;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Visitors.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class PolyPage : AppDetailsPage, IQueryAttributable
{
    public async Task OnSubmitCommand ()
    {
        // Data must hold a PolyPageModel, or the cast throws before anything else happens.
        PolyPageModel model = (PolyPageModel)Data;

        // Without a contract the user is a guest. The typed names are saved to the visitor before
        // any check, so they persist even if submission stops later.
        if (model.PatientContract == null)
        {
            Visitor visitor = await VisitorService.GetVisitorAsync();
            visitor.LastName = LastNameText;
            visitor.FirstName = FirstNameText;
            visitor.MiddleName = MiddleNameText;

            await VisitorService.SaveVisitorAsync();
        }

        // An invalid agreement stops submission with a warning before any dialog is shown.
        if (!noCovidAgreement.IsValid(out string report))
        {
            WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData(report)));
            return;
        }

        List<PolyPageModelScheduleItem> schedules = null;

        if (model.Items.Any())
        {
            schedules = model.GetSelectedSchedules(SelectedDate);

            // Fewer selected schedules than items asks for confirmation. For example, 3 items with
            // 2 chosen times shows the dialog, and cancelling returns without sending.
            if (model.Items.Count != schedules.Count)
            {
                string message = await SettingService.GetSettingAsync<string>(DataConstants.Settings.Appointments_NoSelectedSchedulesText, true);

                if (!await DisplayAlert("Выберите время", message, "Отправить как есть", "Отменить"))
                {
                    return;
                }
            }
        }
        else
        {
            // With no items at all, schedules stays null, so the request can only go out as a
            // manual appointment.
            string message = await SettingService.GetSettingAsync<string>(DataConstants.Settings.Appointments_NoSelectedItemsText, true);

            if (!await DisplayAlert("Отправить пустую заявку?", message, "Отправить заявку", "Отменить"))
            {
                return;
            }
        }

        if (model.PatientContract == null)
        {
            // Phone confirmation applies only to guests, and a false Data aborts with the returned
            // error message.
            MethodResult<bool> confirmationResult = await phoneEntry.ConfirmAsync();

            if (!confirmationResult.Data)
            {
                WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData(confirmationResult.UserErrorMessage)));
                return;
            }
        }

        // From here on, the finally block restores the Default state on every path, including
        // exceptions.
        SetVisualState(AppPageVisualState.Loading);

        string errorMessage = "При отправке заявки возникла неизвестная ошибка. Пожалуйста, проверьте подключение к интернету и попробуйте отправить заявку еще раз.";

        MethodResult<bool> result = null;

        try
        {
            // Each type's ObjectId becomes a dictionary key, so duplicate ids throw and land in
            // the generic catch.
            var employeeSchedules = schedules?.Where(o => o.ObjectType == PolyPageModelItemType.Employee).ToDictionary(o => o.ObjectId, o => o.FromDate);
            var diagnosticSchedules = schedules?.Where(o => o.ObjectType == PolyPageModelItemType.Diagnostic).ToDictionary(o => o.ObjectId, o => o.FromDate);

            // The total decides the request kind. For example, items present with none selected
            // gives 0, so a manual appointment with the comment text is sent.
            int schedulesCount = (employeeSchedules?.Count ?? 0) + (diagnosticSchedules?.Count ?? 0);

            if (model.PatientContract != null)
            {
                if (schedulesCount > 0)
                {
                    result = await DataService.Appointments.AddAppointment(model.PatientContract.Id, employeeSchedules, diagnosticSchedules);
                }
                else
                {
                    result = await DataService.Appointments.AddManualAppointment(model.PatientContract.Id, CommentText);
                }
            }
            else
            {
                PhoneNumber.TryCreate(PhoneText, out PhoneNumber phoneNumber);

                if (schedulesCount > 0)
                {
                    result = await DataService.Appointments.AddAppointment(FirstNameText, MiddleNameText, LastNameText, phoneNumber, employeeSchedules, diagnosticSchedules);
                }
                else
                {
                    result = await DataService.Appointments.AddManualAppointment(FirstNameText, MiddleNameText, LastNameText, phoneNumber, CommentText);
                }
            }

            // Only Data equal to true counts as success. A null result falls to the generic error
            // text.
            if (result?.Data == true)
            {
                Visitor visitor = await VisitorService.GetVisitorAsync();
                visitor.Cart.ClearAll();

                await VisitorService.SaveVisitorAsync();

                // The cache clearing is not awaited, so the result view is shown without waiting
                // for it.
                _ = PatientService.ClearAppointmentsCacheAsync();

                ResultMessage = result.UserInfoMessage;
                CurrentState = STATE_RESULT;

                // Scrolls to the top so the result message is visible.
                await GetDetailsPageScrollView().ScrollToAsync(0, 0, false);
            }
            else
            {
                WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData(result?.UserErrorMessage ?? errorMessage)));
            }
        }
        catch (Exception)
        {
            WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData(errorMessage)));
        }
        finally
        {
            SetVisualState(AppPageVisualState.Default);
        }
    }
}
