/*
 * Lists functional diagnostic studies under their data category. Data comes from demo data in demo
 * mode and from the patient service otherwise.
 */
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;
using Bririvo.Mobile.GALDEVAN.Controls;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class PatientFunctionalListPage : PatientDataCategoryListPageBase
{
    public PatientFunctionalListPage() : base(PatientDataCategoryType.Functional)
    {
        Title = "Функциональная диагностика";
        EmptyText = "Результаты функциональной диагностики отсутствуют.";
    }

    protected override async Task<object?> RetrieveResultsAsync(bool refresh) => (PatientService.GetIsDemoMode()
            ? (await DataService.Patients.GetDemoPatientFunctionalStudies(refresh))?.Data
            : await PatientService.GetFunctionalStudiesAsync(refresh))
       ?.Select(o => new PatientDataListItem(o, o.Name, o.Date) {Subtitle = o.TypeName != o.Name ? o.TypeName : null, Comment = o.Date.ToShortDateString(), EmployeeId = o.EmployeeId});
}
