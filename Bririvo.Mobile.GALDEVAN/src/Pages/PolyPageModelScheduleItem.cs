using CommunityToolkit.Mvvm.ComponentModel;

namespace Bririvo.Mobile.GALDEVAN.Pages;

/// <summary>
/// A slot of a doctor (ObjectId an employee) or of a diagnostic.
/// </summary>
public partial class PolyPageModelScheduleItem : ObservableObject
{
    public int ObjectId { get; set; }

    public PolyPageModelItemType ObjectType { get; set; }

    public DateTime FromDate { get; set; }

    public DateTime ToDate { get; set; }

    public bool IsAvailable { get; set; }

    [ObservableProperty] private bool _isSelected;
}
