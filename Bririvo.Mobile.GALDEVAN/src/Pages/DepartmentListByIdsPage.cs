/*
 * Shows a subset of all departments, given as comma-separated ids in the DepartmentIds query value
 * and filtered on the client from the full list.
 */
#nullable enable

using static Bririvo.Site.Api.Abstractions.Data.Departments;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(DepartmentIds), nameof(DepartmentIds))]
[QueryProperty(nameof(PageTitle), nameof(PageTitle))]
public class DepartmentListByIdsPage : DepartmentListPageBase
{
    public string? DepartmentIds { get; set; }

    public string PageTitle { get; set; } = "Отделения";

    public DepartmentListByIdsPage() : base(false)
    {
    }

    protected override async Task<object?> RetrieveDepartmentsAsync(bool refresh)
    {
        // The title is taken from the PageTitle query value on each load, or stays at the default
        // when none is given.
        Title = PageTitle;
        // "3,7" gives ids 3 and 7; Select is lazy, so the ids are parsed again for each department
        // checked, and a parse error shows up only when the result is enumerated.
        var ids = DepartmentIds!.Split(',').Select(o => int.Parse(o));
        var result = await DataService.Departments.GetDepartments(refresh);
        return result?.Data?.Where(o => ids.Contains(o.Id));
    }
}
