/*
 * Lists the sections of one department, sorted by name, and opens an employee list for the section
 * the user picks. The department id comes from a stored setting rather than from a query
 * parameter.
 */
#nullable enable

using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using static Bririvo.Site.Api.Abstractions.Data.Departments;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class DepartmentSectionPolyListPage : AppListPage
{
    public DepartmentSectionPolyListPage()
    {
        Title = "Выберите специальность";
        SearchPlaceholder = "Специальность";
        Content = new DepartmentSectionList();
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        // The department id is read from the Departments_PolyId setting.
        int departmentId = await SettingService.GetSettingAsync<int>(Services.Data.Mobile.GALDEVAN.Abstractions.DataConstants.Settings.Departments_PolyId, true);
        var result = await DataService.Departments.GetDepartmentSections(departmentId, refresh);
        var data = result?.Data;
        if (data != null)
        {
            // Sorts by ShortName, or by Name when ShortName is null, so a section with no short
            // name sorts by its full name among the others.
            return data.OrderBy(o => o.ShortName ?? o.Name).ToList();
        }

        // A null response or null Data gives null.
        return null;
    }

    protected override string GetSelectedItemRoute(object selectedItem)
    {
        var section = (DepartmentSectionItem)selectedItem;
        // The route is built from the chosen section's Id.
        return AppConstants.Routing.GeEmployeetWithAppointmentListBySection(section.Id).Url;
    }
}
