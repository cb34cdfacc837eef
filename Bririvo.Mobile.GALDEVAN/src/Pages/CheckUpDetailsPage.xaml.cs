/*
 * Drives a check-up booking page: the user picks a day on the calendar, then one schedule cell of
 * an employee working that day, then sends the contact form. Setting SelectedDate filters the
 * loaded employees and their schedules down to that day. Choosing a cell clears every other
 * selection and scrolls to the form once. SendAsync checks the form fields and the chosen cell
 * before calling ProceedAsync.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Maui.Behaviors;

using Microsoft.Extensions.Logging;

using Syncfusion.Maui.Calendar;

using Bririvo.Common;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Common.Mobile.Messages.Patients;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Visitors.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(CheckUpId), nameof(CheckUpId))]
public partial class CheckUpDetailsPage : AppDetailsPage
{
    /// <summary>
    /// Values for CurrentState; OnAppearing resets the page to STATE_DEFAULT on every appearance.
    /// </summary>
    public const string STATE_DEFAULT = "Default";
    public const string STATE_RESULT = "Result";

    /// <summary>
    /// Full employee list that the SelectedDate handler filters from; when it is null or empty,
    /// that handler clears the displayed list.
    /// </summary>
    private List<CheckUpDetailsPageModelEmployeeItem> _employees = new List<CheckUpDetailsPageModelEmployeeItem>();

    private Visitor? _visitor = default;

    /// <summary>
    /// Keeps the auto-scroll to the form to once per selection; it resets only when
    /// SelectedSchedule becomes null.
    /// </summary>
    private bool _isScrolled = false;

    public int CheckUpId { get; set; }

    public CheckUpDetailsPage()
    {
        InitializeComponent();

        SelectedDateEmployees = new ObservableRangeCollection<CheckUpDetailsPageModelEmployeeItem>();
    }

    [RelayCommand]
    public async Task SelectScheduleAsync(CheckUpDetailsPageModelScheduleItem item)
    {
        // Unmarks the cells of every displayed employee, so at most one cell shows as selected.
        foreach (var dr in SelectedDateEmployees.SelectMany(o => o.SelectedDateSchedules))
        {
            dr.IsSelected = false;
        }
        item.IsSelected = true;
        SelectedSchedule = item;
    }

    [RelayCommand]
    public async Task SendAsync()
    {
        // A patient books by the contract: the guest's fields are hidden and not checked.
        var textValid = PatientContract is not null ||
                        firstNameValidator.IsValid &&
                        lastNameValidator.IsValid &&
                        phoneEntry.IsValid;
        var selectedValid = SelectedSchedule is not null;

        if (!(textValid && selectedValid))
        {
            // A missing cell is reported before invalid fields, even when both fail.
            if (!selectedValid) WarningMessage = "Пожалуйста, выберите ячейку на выбранную дату.";
            else WarningMessage = "Отправка формы запрещена, проверьте правильность заполнения полей ввода.";

            await Toast.Make(WarningMessage, CommunityToolkit.Maui.Core.ToastDuration.Long).Show();

            // Returns to the top of the page after the toast.
            await GetDetailsPageScrollView().ScrollToAsync(0d, 0d, true);

            return;
        }

        WarningMessage = null;

        await ProceedAsync();
    }

    protected override void OnAppearing()
    {
        CurrentState = STATE_DEFAULT;

        base.OnAppearing();
    }
    protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == nameof(SelectedDate))
        {
            // A date change drops the current cell, so a cell from another day cannot stay chosen.
            if (SelectedSchedule is not null) SelectedSchedule.IsSelected = false;
            SelectedSchedule = null;

            if (_employees?.Any() != true)
            {
                SelectedDateEmployees.Clear();

                return;
            }

            // Dates are compared by day only. For example, an employee with schedules on the 10th
            // and the 11th is kept for the 11th, and their SelectedDateSchedules then holds only
            // the 11th's entries.
            SelectedDateEmployees.ReplaceRange(_employees
                .Where(o => o.Schedules.Select(o1 => o1.FromDate.Date).Contains(SelectedDate.Date)));

            foreach (var dr in SelectedDateEmployees)
            {
                dr.SelectedDateSchedules.ReplaceRange(dr.Schedules
                    .Where(o => o.FromDate.Date == SelectedDate.Date));
            }
        }
        else if (propertyName == nameof(SelectedSchedule))
        {
            if (SelectedSchedule is null)
            {
                _isScrolled = false;
            }

            // Picking another cell after the first one does not scroll again until the selection
            // is cleared.
            if (!_isScrolled && SelectedSchedule is not null)
            {
                _isScrolled = true;

                // Scrolls to the form after a half-second wait, queued on the main thread.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(500);

                    await GetDetailsPageScrollView().ScrollToAsync(formsScroll, ScrollToPosition.Start, true);
                });
            }
        }
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        return await RefreshAsync(refresh);
    }

    protected override async Task NavigateAsync(object? obj)
    {
        Common.Mobile.Abstractions.Routing.RouteData? route = default;

        if (obj is not null && obj is string s)
        {
            // "Contacts" navigates to the contacts route, "Patient" only shows the sign-in form,
            // and any other value does nothing.
            if (s == "Contacts")
            {
                route = new("contacts")
                {
                    Relative = Common.Mobile.Abstractions.Routing.RouteDataRelative.TwoSlashes
                };
            }
            else if (s == "Patient")
            {
                DisplaySignInForm(true, true, false);
            }
        }

        if (route is not null)
        {
            await Shell.Current.GoToAsync(route.Url, route.Parameters);
        }
    }

    private void InitCalendar(IEnumerable<DateTime> dates)
    {
        // Calendar properties are set on the main thread, so this method may be called off it.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            // The range spans the earliest to the latest given date; with no dates, both limits
            // are tomorrow and the predicate below rejects every day.
            if (dates.Any())
            {
                calendar.MinimumDate = dates.Min();
                calendar.MaximumDate = dates.Max();
            }
            else
            {
                calendar.MinimumDate = DateTime.Now.AddDays(1d);
                calendar.MaximumDate = DateTime.Now.AddDays(1d);
            }

            calendar.SelectableDayPredicate = date => false;
            // Only days present in dates, ignoring time of day, can be selected.
            calendar.SelectableDayPredicate = date => dates.Select(o => o.Date).Contains(date.Date);
        });
    }
}
