/*
 * Shows the paid medical services web page with a fixed title and address and no data object.
 */
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class PaidServicesPage : AppDetailsWebPage
{
    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        Title = "Платные медицинские услуги";
        Url = @"https://hospital.example/MobileApp/Services/Paid";
        // There is no data to load, so null is returned.
        return await Task.FromResult<object?>(null);
    }
}
