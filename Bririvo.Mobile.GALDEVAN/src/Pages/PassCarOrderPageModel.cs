using CommunityToolkit.Mvvm.ComponentModel;
using Bririvo.Services.Passes.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

/// <summary>
/// What the car pass order page shows: the confirmed phone, its active passes and the dates a pass may be ordered
/// for. A confirmed phone or a saved pass changes the model the page already shows, so it tells its view.
/// </summary>
public partial class PassCarOrderPageModel : ObservableObject
{
    [ObservableProperty] private string? _phone;
    [ObservableProperty] private List<CarPass>? _carPasses;
    [ObservableProperty] private DateTime _minDate;
    [ObservableProperty] private DateTime _maxDate;
}
