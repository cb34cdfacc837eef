using System.Collections.ObjectModel;
using Bririvo.Services.Patients.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

/// <summary>
/// What the booking page shows: the doctors and diagnostics of the visitor's cart with their free slots, the
/// patient's contract (none for a guest) and the services a request without slots may name.
/// </summary>
public class PolyPageModel
{
    public PatientContract? PatientContract { get; set; }

    public ObservableCollection<PolyPageModelItem> Items { get; } = new();

    public Dictionary<int, string>? Services { get; set; }

    /// <summary>
    /// Shows each item's free slots of the date; a slot picked on another date is dropped.
    /// </summary>
    public void ShowItemSchedules(DateTime date)
    {
        foreach (var item in Items)
        {
            foreach (var schedule in item.Schedules.Where(o => o.FromDate.Date != date.Date))
                schedule.IsSelected = false;

            item.SelectedDateSchedules.ReplaceRange(item.Schedules.Where(o => o.IsAvailable && o.FromDate.Date == date.Date));
        }
    }

    /// <summary>
    /// The slots picked on the date, one an item at most.
    /// </summary>
    public List<PolyPageModelScheduleItem> GetSelectedSchedules(DateTime date)
        => Items.SelectMany(o => o.SelectedDateSchedules).Where(o => o.IsSelected && o.FromDate.Date == date.Date).ToList();
}
