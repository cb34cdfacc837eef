using Bririvo.Services.Passes.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

/// <summary>
/// What the car pass order page shows: the confirmed phone, its active passes and the dates a pass may be ordered for.
/// </summary>
public class PassCarOrderPageModel
{
    public string? Phone { get; set; }

    public List<CarPass>? CarPasses { get; set; }

    public DateTime MinDate { get; set; }

    public DateTime MaxDate { get; set; }
}
