/*
 * Pages that list therapies, each showing the list for one filter. Each subclass fetches its list
 * from DataService.Therapies, and some use an id bound from the navigation query.
 * TherapyListPageBase runs the shared flow. When the page is grouped, it loads departments before
 * the therapies. It then filters items by name and builds either a flat list or department groups
 * for MethodList. Tapping an item opens that therapy's details. The grouping step uses the
 * departments that RetrieveDataAsync stored. So in grouped mode the retrieval must run before
 * CreateDataItems.
 */
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.Model;
using Bririvo.Site.Api.Abstractions.Data.Base;
using static Bririvo.Site.Api.Abstractions.Data.Departments;
using static Bririvo.Site.Api.Abstractions.Data.Therapies;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class TherapyListPage : TherapyListPageBase
{
    /// <summary>
    /// Only this page passes isGrouped true, so only it loads departments and shows therapies under
    /// department headings.
    /// </summary>
    public TherapyListPage() : base(isGrouped: true)
    {
        Title = "Методы лечения";
        SearchVisibility = SearchBoxVisibility.Collapsible;
    }

    protected override async Task<object?> RetrieveTherapiesAsync(bool refresh)
    {
        return (await DataService.Therapies!.GetTherapies(refresh))?.Data;
    }
}

[QueryProperty(nameof(ArticleId), nameof(ArticleId))]
public class TherapyListByArticlePage : TherapyListPageBase
{
    public TherapyListByArticlePage() : base(isGrouped: false)
    {
        Title = "Эта статья о методах лечения";
    }

    /// <summary>
    /// Filled from the navigation query parameter of the same name. It stays 0 if the parameter is
    /// absent.
    /// </summary>
    public int ArticleId { get; set; }

    protected override async Task<object?> RetrieveTherapiesAsync(bool refresh)
    {
        return (await DataService.Therapies!.GetTherapiesByArticle(ArticleId, refresh))?.Data;
    }
}

[QueryProperty(nameof(DepartmentId), nameof(DepartmentId))]
public class TherapyListByDepartmentPage : TherapyListPageBase
{
    public TherapyListByDepartmentPage() : base(isGrouped: false)
    {
        Title = "Методы лечения в отделении";
        SearchVisibility = SearchBoxVisibility.Collapsible;
    }

    public int DepartmentId { get; set; }

    protected override async Task<object?> RetrieveTherapiesAsync(bool refresh)
    {
        return (await DataService.Therapies!.GetTherapiesByDepartment(DepartmentId, refresh, false))?.Data;
    }
}

[QueryProperty(nameof(SectionId), nameof(SectionId))]
public class TherapyListByDepartmentSectionPage : TherapyListPageBase
{
    public TherapyListByDepartmentSectionPage() : base(isGrouped: false)
    {
        Title = "Методы лечения в подразделении";
    }

    public int SectionId { get; set; }

    protected override async Task<object?> RetrieveTherapiesAsync(bool refresh)
    {
        return (await DataService.Therapies!.GetTherapiesByDepartmentSection(SectionId, refresh))?.Data;
    }
}

[QueryProperty(nameof(DiseaseId), nameof(DiseaseId))]
public class TherapyListByDiseasePage : TherapyListPageBase
{
    public TherapyListByDiseasePage() : base(isGrouped: false)
    {
        Title = "Методы лечения при заболевании";
    }

    public int DiseaseId { get; set; }

    protected override async Task<object?> RetrieveTherapiesAsync(bool refresh)
    {
        return (await DataService.Therapies!.GetTherapiesByDisease(DiseaseId, refresh))?.Data;
    }
}

[QueryProperty(nameof(EquipmentId), nameof(EquipmentId))]
public class TherapyListByEquipmentPage : TherapyListPageBase
{
    public TherapyListByEquipmentPage() : base(isGrouped: false)
    {
        Title = "Лечение, выполняемое на этом оборудовании";
    }

    public int EquipmentId { get; set; }

    protected override async Task<object?> RetrieveTherapiesAsync(bool refresh)
    {
        return (await DataService.Therapies!.GetTherapiesByEquipment(EquipmentId, refresh))?.Data;
    }
}

[QueryProperty(nameof(VideoId), nameof(VideoId))]
public class TherapyListByVideoPage : TherapyListPageBase
{
    public TherapyListByVideoPage() : base(isGrouped: false)
    {
        Title = "Это видео о методах лечения";
    }

    public int VideoId { get; set; }

    protected override async Task<object?> RetrieveTherapiesAsync(bool refresh)
    {
        return (await DataService.Therapies!.GetTherapiesByVideo(VideoId, refresh))?.Data;
    }
}

public abstract class TherapyListPageBase : AppListPage
{
    private readonly bool _isGrouped;
    /// <summary>
    /// Holds the departments from the last grouped load. It stays null on ungrouped pages.
    /// </summary>
    private GetDepartments.Result? _departments;

    public TherapyListPageBase(bool isGrouped)
    {
        _isGrouped = isGrouped;
        SearchPlaceholder = "Наименование метода лечения";
        Content = new MethodList { IsGrouped = _isGrouped };
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        if (_isGrouped)
        {
            _departments = (await DataService.Departments.GetDepartments(refresh))?.Data;
            // If the departments can't be loaded, no therapies are fetched and the page gets null.
            if (_departments == null) return null;
        }

        return await RetrieveTherapiesAsync(refresh);
    }

    protected override IEnumerable<object?> CreateDataItems(IEnumerable<object?> filtered)
    {
        if (!_isGrouped) return base.CreateDataItems(filtered);

        var result = new List<TitleGroup>();

        var items = filtered.Cast<TherapyItem>();
        // Orders departments by how many of their therapies have an image, most first. For
        // example, if A has 3 therapies with 1 image and B has 2 with 2, B comes before A.
        // OrderByDescending is stable, so tied departments keep the order in which they first
        // appear.
        var departmentIds =
            from o in items.GroupBy(o => o.DepartmentId).Select(o => new { DepartmentId = o.Key, Count = o.Count(o => o.ImageUrl != null)
            }).OrderByDescending(o => o.Count).ToList()
            where items.Select(o => o.DepartmentId).Contains(o.DepartmentId)
            select o.DepartmentId;
        foreach (var departmentId in departmentIds)
        {
            // SingleOrDefault throws if two departments share an Id. Therapies whose department is
            // not in the list are left out of the result.
            var department = _departments!.SingleOrDefault(o => o.Id == departmentId);
            if (department != null)
            {
                var group = new TitleGroup(department.Name);
                result.Add(group);

                foreach (var therapy in items.Where(o => o.DepartmentId == department.Id))
                    group.Add(therapy);
            }
        }

        return result;
    }

    protected override bool IsFilteredItem(object item)
    {
        // Assumes every data item is a TherapyItem, which holds for all the subclasses' fetches.
        var therapy = (TherapyItem)item;

        // An empty or blank search keeps every item. Otherwise it keeps names containing the text,
        // ignoring case.
        return string.IsNullOrWhiteSpace(SearchText) ||
               therapy.Name.Contains(SearchText, StringComparison.OrdinalIgnoreCase);
    }

    protected override string GetSelectedItemRoute(object selectedItem)
    {
        // Navigates to the details route built from the selected therapy's Id.
        return AppConstants.Routing.GetTherapyDetails(((TherapyItem)selectedItem).Id).Url;
    }

    /// <summary>
    /// Subclasses return the fetched list, or null when the service returns no result.
    /// </summary>
    protected abstract Task<object?> RetrieveTherapiesAsync(bool refresh);
}
