/*
 * Shows the hospital's about page in the web details template; no data is loaded, so the task
 * returns null.
 */
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class AboutPage : AppDetailsWebPage
{
    protected override Task<object> RetrieveDataAsync(bool refresh)
    {
        Title = "О больнице";
        Url = "https://hospital.example/MobileApp/About";
        return Task.FromResult<object>(null);
    }
}
