/*
 * Lists the patient's appointments and lets the user cancel one by tapping it. Data comes from
 * demo data in demo mode and from the patient service otherwise. In demo mode a tap only shows a
 * warning. Otherwise the user confirms, the cancellation is sent with the appointment's schedule
 * id, and the list is reloaded on success or a warning is sent on failure.
 */
using CommunityToolkit.Mvvm.Messaging;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Common;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class PatientAppointmentListPage : PatientListPage
{
    public PatientAppointmentListPage()
    {
        Title = "Запись на приём";
        EmptyText = "Вы не записаны на консультации и исследования.";
        Content = new PatientAppointmentList();
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh) => PatientService.GetIsDemoMode()
        ? (await DataService.Patients.GetDemoPatientAppointments(refresh))?.Data
        : await PatientService.GetAppointmentsAsync(refresh);

    protected override async Task NavigateAsync(object obj)
    {
        if (PatientService.GetIsDemoMode())
        {
            WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData("Данная функция недоступна в демонстрационном режиме.") {Title = "Демо-режим"}));
            return;
        }

        var appointment = obj as PatientAppointment;

        // A tapped object that is not an appointment, or a declined confirmation, ends the method
        // without calling the service.
        if (appointment is not null)
            if (await DisplayAlert("Вы уверены?", "Вы действительно хотите отменить запись?", "Отменить запись", "Не отменять"))
            {
                var result = await PatientService.CancelAppointmentAsync(appointment.ScheduleId);

                // Data is true when the cancellation succeeded. On failure the service's
                // user-facing message is preferred over the generic fallback text.
                if (result.Data)
                {
                    await RefreshAsync();
                }
                else
                {
                    WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData(result.UserErrorMessage ?? "При отмене записи возникла ошибка. Пожалуйста, попробуйте еще раз, либо отмените запись через колл-центр.") {Title = "Ошибка"}));
                }
            }
    }
}
