/*
 * Shows the bulletin as a web page: loading only sets Url to a fixed address and returns no data
 * object.
 */
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class BulletinPage : AppDetailsWebPage
{
    protected override Task<object> RetrieveDataAsync(bool refresh)
    {
        Url = "https://site.example/MobileApp/Bulletin";
        return Task.FromResult<object>(null);
    }
}
