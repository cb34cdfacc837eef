/*
 * Lists the departments that deal with one disease, chosen by the DiseaseId query parameter,
 * grouped under category headings by the shared base.
 */
#nullable enable

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(DiseaseId), nameof(DiseaseId))]
public class DepartmentListByDiseasePage : DepartmentListPageBase
{
    public int DiseaseId { get; set; }

    /// <summary>
    /// true makes the base load categories first and group the departments by them.
    /// </summary>
    public DepartmentListByDiseasePage() : base(true)
    {
        Title = "Диагностикой и лечением занимаются";
    }

    protected override async Task<object?> RetrieveDepartmentsAsync(bool refresh)
    {
        var result = await DataService.Departments.GetDepartmentsByDisease(DiseaseId, refresh);
        return result?.Data;
    }
}
