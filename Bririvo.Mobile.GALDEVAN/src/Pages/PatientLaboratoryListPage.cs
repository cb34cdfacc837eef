/*
 * Lists laboratory studies under their data category. Data comes from demo data in demo mode and
 * from the patient service otherwise.
 */
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;
using Bririvo.Mobile.GALDEVAN.Controls;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class PatientLaboratoryListPage : PatientDataCategoryListPageBase
{
    public PatientLaboratoryListPage() : base(PatientDataCategoryType.Laboratory)
    {
        Title = "Лабораторные исследования";
        EmptyText = "Результаты лабораторных исследований отсутствуют.";
    }

    protected override async Task<object?> RetrieveResultsAsync(bool refresh) => (PatientService.GetIsDemoMode()
            ? (await DataService.Patients.GetDemoPatientLabStudies(refresh))?.Data
            : await PatientService.GetLabStudiesAsync(refresh))
       ?.Select(o => new PatientDataListItem(o, o.Name, o.Date) {Comment = o.Date.ToShortDateString()});
}
