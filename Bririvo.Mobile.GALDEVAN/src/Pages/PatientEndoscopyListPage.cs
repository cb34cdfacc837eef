/*
 * Lists endoscopy studies under their data category. Data comes from demo data in demo mode and
 * from the patient service otherwise.
 */
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;
using Bririvo.Mobile.GALDEVAN.Controls;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class PatientEndoscopyListPage : PatientDataCategoryListPageBase
{
    public PatientEndoscopyListPage() : base(PatientDataCategoryType.Endoscopy)
    {
        Title = "Эндоскопические исследования";
        EmptyText = "Результаты эндоскопических исследований отсутствуют.";
    }

    protected override async Task<object?> RetrieveResultsAsync(bool refresh) => (PatientService.GetIsDemoMode()
            ? (await DataService.Patients.GetDemoPatientEndoscopyStudies(refresh))?.Data
            : await PatientService.GetEndoscopyStudiesAsync(refresh))
       ?.Select(o => new PatientDataListItem(o, o.TypeName, o.Date) {Comment = o.Date.ToShortDateString(), EmployeeId = o.EmployeeId});
}
