/*
 * Base for operation lists that loads data, filters it by name, optionally groups it by department
 * and opens operation details on selection. The grouping flag fixed at construction decides both
 * whether departments are fetched and how items are built. RetrieveDataAsync must run before
 * CreateDataItems, because only it fills the department list that grouping reads.
 */
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.Model;
using Bririvo.Site.Api.Abstractions.Data.Base;
using static Bririvo.Site.Api.Abstractions.Data.Departments.GetDepartments;
using static Bririvo.Site.Api.Abstractions.Data.Operations;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public abstract class OperationListPageBase : AppListPage
{
    private readonly bool _isGrouped;
    /// <summary>
    /// Stays null on flat lists; on grouped lists it holds the last department list that loaded.
    /// </summary>
    private Result? _departments;

    public OperationListPageBase(bool isGrouped)
    {
        _isGrouped = isGrouped;

        SearchPlaceholder = "Наименование операции";
        Content = new MethodList
        {
            IsGrouped = _isGrouped,
        };
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        if (_isGrouped)
        {
            var result = await DataService.Departments.GetDepartments(refresh);

            _departments = result?.Data;

            // Without departments no groups can be built, so the operations are not fetched at
            // all.
            if (_departments == null)
                return null;
        }

        return await RetrieveOperationsAsync(refresh);
    }

    protected override IEnumerable<object> CreateDataItems(IEnumerable<object> filtered)
    {
        if (!_isGrouped)
            return base.CreateDataItems(filtered);

        var result = new List<TitleGroup>();

        // Every item is assumed to be an OperationItem; any other type throws when enumerated.
        var operations = filtered.Cast<OperationItem>();

        // Only departments with at least one filtered operation get a group, ordered by name; for
        // operations in departments 3 and 5 out of departments 1–6, two groups result. An
        // operation whose department is missing from the list appears in no group.
        foreach (var department in _departments!
                     .Where(o => operations
                         .Select(o1 => o1.DepartmentId)
                         .Contains(o.Id))
                     .OrderBy(o => o.Name))
        {
            var departmentOperations = new TitleGroup(department.Name);

            result.Add(departmentOperations);

            foreach (var operation in operations.Where(o => o.DepartmentId == department.Id))
                departmentOperations.Add(operation);
        }

        return result;
    }

    protected override bool IsFilteredItem(object item)
    {
        var operation = (OperationItem)item;

        // Blank search text matches everything; otherwise the name is matched as a substring,
        // ignoring case.
        return string.IsNullOrWhiteSpace(SearchText)
               || operation.Name.Contains(SearchText, StringComparison.OrdinalIgnoreCase);
    }

    protected override string GetSelectedItemRoute(object selectedItem) =>
        AppConstants.Routing.GetOperationDetails(((OperationItem)selectedItem).Id).Url;

    protected abstract Task<object?> RetrieveOperationsAsync(bool refresh);
}
