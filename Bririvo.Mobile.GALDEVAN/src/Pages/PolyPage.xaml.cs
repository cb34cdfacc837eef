/*
 * Builds the appointment page model for the visitor's cart: each selected doctor and diagnostic
 * becomes a PolyPageModelItem with its schedule slots, drawn from the data service and the
 * patient's current contract. Employees are handled first and may set isProfessor, which later
 * decides whether dmsAgreement's setting ids are gathered and that agreement enabled. Once items
 * are built, every setting id needed here and by the agreement controls is passed to the settings
 * service in one call, ahead of the setting reads. Then the calendar, agreements, services and
 * contact fields are filled and the model is returned.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Timers;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Syncfusion.Maui.Calendar;
using Bririvo.Common;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Common.Mobile.Messages.Users;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Settings.Mobile.Abstractions;
using Bririvo.Services.Users.Mobile.Abstractions;
using Bririvo.Services.Visitors.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.Departments;
using static Bririvo.Site.Api.Abstractions.Data.Diagnostics;
using static Bririvo.Site.Api.Abstractions.Data.Employees;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class PolyPage : AppDetailsPage, IQueryAttributable
{
    /// <summary>
    /// The refresh flag reaches only the two schedule requests; employee, diagnostic and department
    /// lists are always requested with refresh false. The result is a PolyPageModel typed as
    /// object, and LoadingMessage is cleared to null before returning.
    /// </summary>
    public async Task<object> InitializeAsync(bool refresh)
    {
        CurrentState = STATE_DEFAULT;

        _visitor = await VisitorService.GetVisitorAsync();

        var model = new PolyPageModel()
        {
            PatientContract = await PatientService.GetCurrentContractAsync(false),
        };

        var isProfessor = false;

        // Получение всех доступных врачей для выбранных услуг
        if (_visitor.Cart.EmployeeIds.Any())
        {
            // BeginInvokeOnMainThread queues the text change for the UI thread without waiting, so
            // the employee requests start at once.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                LoadingMessage = "Загружаем расписание врачей...";
            });

            var employees = (await DataService.Employees.GetEmployees(_visitor.Cart.EmployeeIds, refresh: false))
                .Data;

            var schedules = (await DataService.Employees.GetEmployeeSchedules(_visitor.Cart.EmployeeIds.ToArray(), refresh)).Data;

            foreach (var employee in employees)
            {
                var item = new PolyPageModelItem()
                {
                    Id = employee.Id,
                    Title = employee.FullName,
                    Subtitle = employee.Position,
                    ImageUrl = employee.ImageUrl,
                    Type = PolyPageModelItemType.Employee,
                };

                // Slots are matched by EmployeeId and tele slots are dropped, so an employee with
                // only tele slots still gets an item, just with an empty Schedules list.
                if (schedules != null && schedules.Any())
                {
                    item.Schedules.AddRange(schedules.Where(o => o.EmployeeId == employee.Id && !o.IsTele)
                        .Select(o => new PolyPageModelScheduleItem()
                        {
                            ObjectId = o.EmployeeId,
                            ObjectType = PolyPageModelItemType.Employee,
                            FromDate = o.FromDate,
                            ToDate = o.ToDate,
                            IsAvailable = o.IsAvailable,
                        }));
                }
                
                model.Items.Add(item);
            }

            // The professor check runs only when there is no contract or its type is Unknown; it
            // becomes true if any loaded employee's Position contains "д.м.н." or "профессор".
            // With a known contract type isProfessor stays false.
            if (model.PatientContract == null ||
                model.PatientContract.Type == PatientContractType.Unknown)
            {
                isProfessor = employees
                    .Where(o => o.Position.Contains("д.м.н.") || o.Position.Contains("профессор"))
                    .Any();
            }
        }

        // Получение всех доступных диагностик для выбранных услуг
        if (_visitor.Cart.DiagnosticIds.Any())
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                LoadingMessage = "Загружаем расписание исследований...";
            });

            var diagnosticResult = await DataService.Diagnostics.GetDiagnosticsWithAppointment(refresh: false);

            // Cart ids absent from the appointment-enabled diagnostics list produce no item.
            var filteredDiagnostics = diagnosticResult.Data.Where(o => _visitor.Cart.DiagnosticIds.Contains(o.Id));
            var departmentsResult = await DataService.Departments.GetDepartments(refresh: false);
            var departments = departmentsResult?.Data;
            var schedules = (await DataService.Diagnostics.GetDiagnosticSchedules(_visitor.Cart.DiagnosticIds.ToArray(), refresh)).Data;

            foreach (var diagnostic in filteredDiagnostics)
            {
                // Subtitle is the name of the department whose Id equals DepartmentId; it is null
                // when departments is null or none matches, and SingleOrDefault throws if two
                // departments share that Id.
                var item = new PolyPageModelItem()
                {
                    Id = diagnostic.Id,
                    Title = diagnostic.Name,
                    Subtitle = departments?
                        .SingleOrDefault(o => o.Id == diagnostic.DepartmentId)?.Name,
                    ImageUrl = diagnostic.ImageUrl,
                    Type = PolyPageModelItemType.Diagnostic,
                };

                if (schedules != null && schedules.Any())
                {
                    // Unlike employee slots, diagnostic slots are not filtered by a tele flag.
                    item.Schedules.AddRange(schedules.Where(o => o.DiagnosticId == diagnostic.Id)
                        .Select(o => new PolyPageModelScheduleItem()
                        {
                            ObjectId = o.DiagnosticId,
                            ObjectType = PolyPageModelItemType.Diagnostic,
                            FromDate = o.FromDate,
                            ToDate = o.ToDate,
                            IsAvailable = o.IsAvailable,
                        }));
                }

                model.Items.Add(item);
            }
        }

        var settingIds = new List<System.Guid>()
        {
            DataConstants.Settings.Appointments_Services,
            DataConstants.Settings.Appointments_CovidAgreementEnabled,
            DataConstants.Settings.Appointments_NoSelectedItemsText,
        };

        // The three fixed ids are the settings read later in this method; each agreement control
        // adds its own ids, dmsAgreement's only when isProfessor, mirroring which agreements can
        // be enabled below.
        settingIds.AddRange(appointmentMemoAgreement.GetSettingIds());
        settingIds.AddRange(noCovidAgreement.GetSettingIds());
        settingIds.AddRange(personalDataAgreement.GetSettingIds());
        if (isProfessor)
        {
            settingIds.AddRange(dmsAgreement.GetSettingIds());
        }

        await SettingService.EnsureSettingsCachedAsync(settingIds.ToArray());

        // With an empty cart, or no cart ids matched, the calendar is not initialized and the
        // model has no items. ShowItemSchedules reads SelectedDate only after InitCalendar has
        // run.
        if (model.Items.Any())
        {
            // Инициализация календаря
            InitCalendar(model);

            // Отображение только тех данных, которые есть для выбренной даты
            model.ShowItemSchedules(SelectedDate);
        }

        // Подписи и согласия
        if (!appointmentMemoAgreement.IsVisible)
        {
            // Each agreement is enabled only while hidden, and EnableAsync is not awaited, so this
            // method continues without waiting for it.
            appointmentMemoAgreement.EnableAsync();
        }
        // The personal data agreement is shown only when the patient has no contract at all; the
        // COVID one depends on the Appointments_CovidAgreementEnabled setting.
        if (!personalDataAgreement.IsVisible && model.PatientContract == null)
        {
            personalDataAgreement.EnableAsync();
        }
        if (!noCovidAgreement.IsVisible &&
            await SettingService.GetSettingAsync(DataConstants.Settings.Appointments_CovidAgreementEnabled, true))
        {
            noCovidAgreement.EnableAsync();
        }
        if (isProfessor && !dmsAgreement.IsVisible)
        {
            dmsAgreement.EnableAsync();
        }

        model.Services = await SettingService.GetAppointmentServicesAsync(DataConstants.Settings.Appointments_Services);

        WarningMessage = await SettingService.GetSettingAsync<string>(DataConstants.Settings.Appointments_NoSelectedItemsText, true);

        LastNameText = _visitor.LastName;
        FirstNameText = _visitor.FirstName;
        MiddleNameText = _visitor.MiddleName;
        // The signed-in user's confirmed phone takes precedence over the visitor's last confirmed
        // phone; if both are null, PhoneText is null.
        PhoneText = (UserService.User?.ConfirmedPhone ?? _visitor.LastConfirmedPhone)?.ToReadableString(true);

        LoadingMessage = null;

        return model;
    }
}
