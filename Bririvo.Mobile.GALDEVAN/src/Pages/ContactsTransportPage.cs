/*
 * Points the page at the transport contacts address each time data is requested, and completes
 * without returning any data object.
 */
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    public class ContactsTransportPage : AppDetailsWebPage
    {
        #region Методы

        protected override Task<object> RetrieveDataAsync(bool refresh)
        {
            Url = $"https://hospital-portal.example/MobileApp/Contacts/Transport";
            return Task.FromResult<object?>(null);
        }

        #endregion Методы
    }
}
