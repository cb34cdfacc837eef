using static Bririvo.Site.Api.Abstractions.Data.Prices;

namespace Bririvo.Mobile.GALDEVAN.Pages;

/// <summary>
/// What the car pass page shows: the service's price and texts, and whether the user orders as a patient.
/// </summary>
public class PassCarPageModel
{
    public bool IsPatient { get; set; }

    public PriceItem? Price { get; set; }

    public string? WelcomeText { get; set; }

    public string? AuthorizationText { get; set; }
}
