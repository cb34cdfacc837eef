/*
 * Shows a fixed web page with an iOS security warning. It sets the page URL whenever data is
 * requested and returns no data.
 */
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Patients.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class PatientIosSecurityWarningPage : AppDetailsWebPage
{
    protected override Task<object?> RetrieveDataAsync(bool refresh)
    {
        Url = "https://bririvo.ru/MobileApp/Patient/IosSecurityWarning";
        return Task.FromResult<object?>(null);
    }
}
