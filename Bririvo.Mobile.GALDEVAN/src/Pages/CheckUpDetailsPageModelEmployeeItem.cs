using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Employees;

namespace Bririvo.Mobile.GALDEVAN.Pages;

/// <summary>
/// A doctor of the check-up with all free slots, and those of the date chosen in the calendar.
/// </summary>
public class CheckUpDetailsPageModelEmployeeItem
{
    public EmployeeItem Employee { get; set; } = default!;

    public List<CheckUpDetailsPageModelScheduleItem> Schedules { get; } = new();

    public ObservableRangeCollection<CheckUpDetailsPageModelScheduleItem> SelectedDateSchedules { get; } = new();
}
