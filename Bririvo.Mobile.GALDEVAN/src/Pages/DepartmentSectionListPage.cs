/*
 * Shows the sections of a single department. The shell passes DepartmentId as a query property,
 * loading fetches that department's sections through the data service, and choosing an item turns
 * its id into a details route.
 */
#nullable enable

using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Settings.Mobile.GALDEVAN;
using static Bririvo.Site.Api.Abstractions.Data.Departments;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(DepartmentId), nameof(DepartmentId))]
public class DepartmentSectionListPage : AppListPage
{
    public DepartmentSectionListPage()
    {
        Title = "Подразделения и центры";
        SearchPlaceholder = "Наименование подразделения";
        Content = new DepartmentSectionList();
    }

    public int DepartmentId { get; set; }

    /// <summary>
    /// Only the sections of the department passed in the query are loaded.
    /// </summary>
    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        // DepartmentId is read at load time rather than in the constructor, so the value set from
        // the query is used; the refresh flag is passed on unchanged.
        var result = await DataService.Departments.GetDepartmentSections(DepartmentId, refresh);
        return result?.Data;
    }

    /// <summary>
    /// Opens the details of the chosen section.
    /// </summary>
    protected override string GetSelectedItemRoute(object selectedItem)
    {
        // The cast expects every selected item to be a DepartmentSectionItem; any other type
        // throws InvalidCastException.
        var section = (DepartmentSectionItem)selectedItem;
        return AppConstants.Routing.GetDepartmentSectionDetails(section.Id).Url;
    }
}
