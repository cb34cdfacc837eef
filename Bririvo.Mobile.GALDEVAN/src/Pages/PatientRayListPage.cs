/*
 * Lists radiology study results for the Ray category, using demo studies in demo mode and the
 * patient service otherwise.
 */
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class PatientRayListPage : PatientDataCategoryListPageBase
{
    public PatientRayListPage()
        : base(PatientDataCategoryType.Ray)
    {
        Title = "Лучевая диагностика";
        EmptyText = "Результаты лучевой диагностики отсутствуют.";
    }

    protected override async Task<object?> RetrieveResultsAsync(bool refresh)
    {
        List<PatientDeviceStudy>? data;
        if (PatientService.GetIsDemoMode())
        {
            var demoData = await DataService.Patients.GetDemoPatientRayStudies(refresh);
            data = demoData?.Data;
        }
        else
        {
            data = await PatientService.GetRayStudiesAsync(refresh);
        }
        // The study date is passed to the item constructor, and its short date form is also shown
        // as the comment. Null data returns null.
        return data?.Select(o => new PatientDataListItem(o, o.Name, o.Date)
        {
            Subtitle = o.TypeName,
            Comment = o.Date.ToShortDateString(),
            EmployeeId = o.EmployeeId
        });
    }
}
