/*
 * Shows a fixed web page by setting Url during data retrieval, returning no data object.
 */
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    public class CheckUpAboutPage : AppDetailsWebPage
    {
        protected override Task<object> RetrieveDataAsync(bool refresh)
        {
            Url = "https://clinic.example/MobileApp/CheckUp/About";
            return Task.FromResult<object>(null);
        }
    }
}
