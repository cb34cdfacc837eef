/*
 * Points the inherited web page at a fixed Url, ignoring refresh, and returns an already-completed
 * task carrying null data.
 */
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class OnlinePage : AppDetailsWebPage
{
    protected override Task<object> RetrieveDataAsync(bool refresh)
    {
        Url = "https://bririvo.example/MobileApp/Online";
        return Task.FromResult(default(object));
    }
}
