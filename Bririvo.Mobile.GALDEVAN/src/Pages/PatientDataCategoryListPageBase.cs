/*
 * Provides list pages for one patient data category. Subclasses fetch items through
 * RetrieveResultsAsync, and this base wraps that fetch, filters the items by title and opens a
 * details route for the stored category. The constructor sets up a collapsible search box whose
 * text drives IsFilteredItem.
 */
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public abstract class PatientDataCategoryListPageBase : PatientDataListPageBase
{
    private PatientDataCategoryType _categoryType;

    public PatientDataCategoryListPageBase(PatientDataCategoryType categoryType)
    {
        _categoryType = categoryType;

        SearchVisibility = SearchBoxVisibility.Collapsible;
        SearchPlaceholder = "Поиск";
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        var data = await RetrieveResultsAsync(refresh);

        // The category is marked as viewed only when results came back and the app is not in demo
        // mode, and the refresh flag is passed along.
        if (data != null && !PatientService.GetIsDemoMode())
        {
            PatientService.UpdateDataCategoryViewedAsync(_categoryType, refresh);
        }
        return data;
    }

    protected override async Task NavigateAsync(object? obj)
    {
        if (obj == null)
            return;
        var route = AppConstants.Routing.GetPatientDataDetails(obj, _categoryType);
        await Shell.Current.GoToAsync(route.Url, route.Parameters);
    }

    protected override bool IsFilteredItem(object item)
    {
        // Items must be PatientDataListItem, because any other object makes this cast throw. Blank
        // or whitespace search text keeps every item.
        var listitem = (PatientDataListItem)item;
        return string.IsNullOrWhiteSpace(SearchText) || listitem.Title.Contains(SearchText, StringComparison.OrdinalIgnoreCase);
    }

    protected abstract Task<object?> RetrieveResultsAsync(bool refresh);
}
