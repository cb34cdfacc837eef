/*
 * Shows every department, grouped by category, with a collapsible search box.
 */
#nullable enable

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class DepartmentListPage : DepartmentListPageBase
{
    public DepartmentListPage() : base(true)
    {
        Title = "Отделения";
        SearchVisibility = SearchBoxVisibility.Collapsible;
    }

    protected override async Task<object?> RetrieveDepartmentsAsync(bool refresh)
    {
        // A null response or null Data gives null, which the base returns unchanged.
        var result = await DataService.Departments.GetDepartments(refresh);
        return result?.Data;
    }
}
