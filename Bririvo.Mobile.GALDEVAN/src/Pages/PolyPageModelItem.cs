using System.Windows.Input;
using Bririvo.Common;

namespace Bririvo.Mobile.GALDEVAN.Pages;

/// <summary>
/// A doctor or a diagnostic of the cart with its free slots; picking a slot drops the one picked before.
/// </summary>
public class PolyPageModelItem
{
    public PolyPageModelItem()
    {
        SelectScheduleCommand = new Command<PolyPageModelScheduleItem>(schedule =>
        {
            foreach (var item in Schedules)
                item.IsSelected = item == schedule;
        });
    }

    public int Id { get; set; }

    public string? Title { get; set; }

    public string? Subtitle { get; set; }

    public Uri? ImageUrl { get; set; }

    public PolyPageModelItemType Type { get; set; }

    public List<PolyPageModelScheduleItem> Schedules { get; } = new();

    public ObservableRangeCollection<PolyPageModelScheduleItem> SelectedDateSchedules { get; } = new();

    public ICommand SelectScheduleCommand { get; }
}
