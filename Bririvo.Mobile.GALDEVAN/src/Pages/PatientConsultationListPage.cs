/*
 * Lists the patient's consultations under the consultation data category. Data comes from demo
 * data in demo mode and from the patient service otherwise.
 */
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;
using Bririvo.Mobile.GALDEVAN.Controls;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class PatientConsultationListPage : PatientDataCategoryListPageBase
{
    public PatientConsultationListPage() : base(PatientDataCategoryType.Consultation)
    {
        Title = "Консультации";
        EmptyText = "Консультации отсутствуют.";
    }

    protected override async Task<object?> RetrieveResultsAsync(bool refresh) => (PatientService.GetIsDemoMode()
            ? (await DataService.Patients.GetDemoPatientConsultations(refresh))?.Data
            : await PatientService.GetConsultationsAsync(refresh))
       ?.Select(o => new PatientDataListItem(o, o.Specialization, o.Date) {Comment = o.Date.ToShortDateString(), EmployeeId = o.EmployeeId});
}
