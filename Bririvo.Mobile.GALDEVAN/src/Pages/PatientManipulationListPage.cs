/*
 * Lists manipulations under their data category. Data comes from demo data in demo mode and from
 * the patient service otherwise.
 */
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;
using Bririvo.Mobile.GALDEVAN.Controls;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class PatientManipulationListPage : PatientDataCategoryListPageBase
{
    public PatientManipulationListPage() : base(PatientDataCategoryType.Manipulation)
    {
        Title = "Манипуляции";
        EmptyText = "Манипуляции отсутствуют.";
    }

    protected override async Task<object?> RetrieveResultsAsync(bool refresh) => (PatientService.GetIsDemoMode()
            ? (await DataService.Patients.GetDemoPatientManipulations(refresh))?.Data
            : await PatientService.GetManipulationsAsync(refresh))
       ?.Select(o => new PatientDataListItem(o, o.Name, o.Date) {Subtitle = o.Specialization, Comment = o.Date.ToShortDateString(), EmployeeId = o.EmployeeId});
}
