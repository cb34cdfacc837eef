using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;
using Bririvo.Mobile.GALDEVAN.Controls;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class PatientHistologyListPage : PatientDataCategoryListPageBase
{
    public PatientHistologyListPage() : base(PatientDataCategoryType.Histology)
    {
        Title = "Гистологические исследования";
        EmptyText = "Результаты гистологических исследований отсутствуют.";
    }

    /// <summary>
    /// A histology study with no EndDate is marked Pending, meaning its result is still pending; once
    /// EndDate is set, the item shows no state marker.
    /// </summary>
    protected override async Task<object?> RetrieveResultsAsync(bool refresh) => (PatientService.GetIsDemoMode()
            ? (await DataService.Patients.GetDemoPatientHistologyStudies(refresh))?.Data
            : await PatientService.GetHistologyStudiesAsync(refresh))
       ?.Select(o => new PatientDataListItem(o, o.Name, o.Date)
                     {
                         Comment = o.Date.ToShortDateString(),
                         State = o.EndDate != null ? PatientDataListItemState.Default : PatientDataListItemState.Pending
                     });
}
