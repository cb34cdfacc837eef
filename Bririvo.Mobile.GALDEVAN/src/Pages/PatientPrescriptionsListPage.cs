/*
 * Builds the list of current referrals and prescriptions by flattening each fetched prescription's
 * Titles into PatientDataListItem rows tagged with the prescription's type name. Selecting a row
 * opens a prescription detail route. Demo mode reads demo data instead of calling the patient
 * service.
 */
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class PatientPrescriptionsListPage : PatientDataListPageBase
{
    public PatientPrescriptionsListPage()
    {
        Title = "Текущие направления и назначения";
        EmptyText = "Текущие направления и назначения отсутствуют.";
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        List<PatientPrescription>? list;
        if (PatientService.GetIsDemoMode())
        {
            var demoData = await DataService.Patients.GetDemoPatientPrescriptions(refresh);
            list = demoData?.Data;
        }
        else
        {
            list = await PatientService.GetPrescriptionsAsync(refresh);
        }
        // A missing list returns null rather than an empty list.
        if (list == null)
            return null;

        var data = new List<PatientDataListItem>();
        // Distinct type names keep their first-appearance order, and each name gathers the titles
        // of every prescription with that name.
        var typeNames = list.Select(o => o.TypeName).Distinct().ToList();
        foreach (var typeName in typeNames)
        {
            var items = list.Where(o => o.TypeName == typeName)
                .SelectMany(o => o.Titles)
                .ToList();
            foreach (var item in items)
            {
                // IsCompleted takes priority, with true giving Completed and false giving Pending.
                // Only when IsCompleted is unset does IsDefect give Defect, and otherwise the
                // state stays Default.
                var state = PatientDataListItemState.Default;
                if (item.IsCompleted.HasValue)
                {
                    state = item.IsCompleted.Value ? PatientDataListItemState.Completed : PatientDataListItemState.Pending;
                }
                else if (item.IsDefect)
                {
                    state = PatientDataListItemState.Defect;
                }

                // The type name is the third constructor argument. Cito items get a "cito!"
                // comment marked Important, and all other items get no comment.
                data.Add(new PatientDataListItem(item, item.Name, typeName)
                {
                    Comment = item.IsCito ? "cito!" : null,
                    CommentType = item.IsCito ? PatientDataListItemCommentType.Important : PatientDataListItemCommentType.Default,
                    State = state,
                    EmployeeId = item.EmployeeId
                });
            }
        }
        return data;
    }

    protected override async Task NavigateAsync(object? obj)
    {
        if (obj == null)
            return;
        var route = AppConstants.Routing.GetPatientPrescriptionDetails(obj);
        await Shell.Current.GoToAsync(route.Url, route.Parameters);
    }
}
