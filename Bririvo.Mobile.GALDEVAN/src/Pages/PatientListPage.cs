/*
 * Abstract list-page base whose attribute requires an authorized patient but allows demo mode.
 */
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[AuthorizePatient(AllowDemoMode = true)]
public abstract class PatientListPage : AppListPage
{
    protected PatientListPage()
    {
    }
}
