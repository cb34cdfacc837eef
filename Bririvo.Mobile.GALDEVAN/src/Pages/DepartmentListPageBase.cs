/*
 * Base for the department list pages. The constructor fixes grouping and sets a DepartmentList
 * view. RetrieveDataAsync loads categories into a field when grouping is on, then asks the
 * subclass for departments. CreateDataItems reads that field to build the groups. Items are
 * treated as DepartmentItem: search matches on their name, and a selection routes to the
 * department details.
 */
#nullable enable

using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.Model;
using static Bririvo.Site.Api.Abstractions.Data.Departments;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public abstract class DepartmentListPageBase : AppListPage
{
    private bool _isGrouped;
    private GetDepartmentCategories.Result? _categories;

    public DepartmentListPageBase(bool isGrouped)
    {
        _isGrouped = isGrouped;
        SearchPlaceholder = "Наименование отделения";
        Content = new DepartmentList { IsGrouped = _isGrouped };
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        if (_isGrouped)
        {
            var resultCats = await DataService.Departments.GetDepartmentCategories(refresh);

            _categories = resultCats?.Data;
            // When categories are missing, no departments are requested and null is returned.
            if (_categories == null)
            {
                return null;
            }
        }

        return await RetrieveDepartmentsAsync(refresh);
    }

    protected override IEnumerable<object> CreateDataItems(IEnumerable<object> filtered)
    {
        // Ungrouped pages leave item creation to AppListPage.
        if (!_isGrouped)
        {
            return base.CreateDataItems(filtered);
        }

        List<TitleGroup> result = new List<TitleGroup>();

        var departments = filtered.Cast<DepartmentItem>();
        // A department with several category ids appears in every matching group, and a category
        // with no matching departments gets no group.
        foreach (var category in _categories!)
        {
            var catdepartments = departments.Where(o => o.CategoryIds?.Contains(category.Id) == true);
            if (catdepartments.Any())
            {
                var catgroup = new TitleGroup(category.Name);
                result.Add(catgroup);
                foreach (var department in catdepartments)
                {
                    catgroup.Add(department);
                }
            }
        }

        // Departments with no category ids go into a last catch-all group. A department whose ids
        // match no loaded category appears in no group at all.
        var others = departments.Where(o => o.CategoryIds == null || !o.CategoryIds.Any());
        if (others.Any())
        {
            var othersgroup = new TitleGroup("Прочие подразделения");
            result.Add(othersgroup);
            foreach (var department in others)
            {
                othersgroup.Add(department);
            }
        }

        return result;
    }

    protected override bool IsFilteredItem(object item)
    {
        // Search is a case-insensitive substring match on Name, and blank search text keeps every
        // item.
        var research = (DepartmentItem)item;
        return
            string.IsNullOrWhiteSpace(SearchText) ||
            research.Name.Contains(SearchText, StringComparison.OrdinalIgnoreCase);
    }

    protected override string? GetSelectedItemRoute(object selectedItem)
    {
        var research = (DepartmentItem)selectedItem;

        // Selecting an item opens the details route for that department's Id.
        return AppConstants.Routing.GetDepartmentDetails(research.Id).Url;
    }

    protected abstract Task<object?> RetrieveDepartmentsAsync(bool refresh);
}
