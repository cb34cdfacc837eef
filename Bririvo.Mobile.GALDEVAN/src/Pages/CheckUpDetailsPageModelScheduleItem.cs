using CommunityToolkit.Mvvm.ComponentModel;

namespace Bririvo.Mobile.GALDEVAN.Pages;

/// <summary>
/// A free slot of a doctor; the one picked for the booking is selected.
/// </summary>
public partial class CheckUpDetailsPageModelScheduleItem : ObservableObject
{
    public int EmployeeId { get; set; }

    public DateTime FromDate { get; set; }

    [ObservableProperty] private bool _isSelected;
}
