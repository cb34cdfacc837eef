/*
 * Lists the patient's online payments and opens a payment's receipt when it is selected. Data
 * comes from demo data in demo mode and from the patient service otherwise.
 */
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;
using Bririvo.Mobile.GALDEVAN.Controls;
using Launcher = Microsoft.Maui.ApplicationModel.Launcher;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class PatientAcquiringListPage : PatientListPage
{
    public PatientAcquiringListPage()
    {
        Title = "Онлайн платежи";
        EmptyText = "Онлайн платежи не найдены.";
        Content = new PatientAcquiringList();
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh) => PatientService.GetIsDemoMode()
        ? (await DataService.Patients.GetDemoPatientAcquirings(refresh))?.Data
        : await PatientService.GetAcquiringsAsync(refresh);

    protected override async Task NavigateAsync(object obj)
    {
        if (obj is PatientAcquiring acquiring)
        {
            var uri = new Uri(acquiring.ReceiptUrl);

            // The in-app browser is used only when the system launcher reports that it could not
            // open the receipt URI.
            if (await Launcher.TryOpenAsync(uri) is false)
                DeviceService.RunSafeBrowser(uri);
        }
    }
}
