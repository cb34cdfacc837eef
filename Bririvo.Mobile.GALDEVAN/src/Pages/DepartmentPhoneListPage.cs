/*
 * Shows a department's phones in groups: the department's own numbers first, then the default
 * phone groups from settings. RetrieveDataAsync stores those defaults in a field that
 * CreateDataItems appends later. So the defaults must load before the department phones are
 * requested.
 */
#nullable enable

using Bririvo.Common;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.Model;
using Bririvo.Services.Settings.Mobile.GALDEVAN;
using static Bririvo.Site.Api.Abstractions.Data.Departments;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(DepartmentId), nameof(DepartmentId))]
public class DepartmentPhoneListPage : AppListPage
{
    private List<TitleGroup>? _defaultPhones;

    public DepartmentPhoneListPage()
    {
        Title = "Телефоны отделения";
        Content = new PhoneList { IsGrouped = true };
    }

    public int DepartmentId { get; set; }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        _defaultPhones = await SettingService.GetDefaultPhoneGroupsAsync();
        // Without default groups, the department phones are never requested and null is returned.
        if (_defaultPhones == null)
        {
            return null;
        }
            
        var result = await DataService.Departments.GetDepartmentPhones(DepartmentId, refresh);

        return result?.Data;
    }

    protected override IEnumerable<object> CreateDataItems(IEnumerable<object> filtered)
    {
        List<TitleGroup> result = new List<TitleGroup>();

        // The department group is added only when it has at least one phone. The default groups
        // are appended in either case.
        if (filtered != null && filtered.Any())
        { 
            TitleGroup depPhones = new TitleGroup("Телефоны отделения");
            result.Add(depPhones);

            foreach (var department in filtered.Cast<DepartmentPhoneItem>())
            {
                // Each DepartmentPhoneItem becomes a PhoneNumberCollectionItem built from its
                // number, title and schedule.
                depPhones.Add(new PhoneNumberCollectionItem(department.Number, department.Title, department.Schedule));
            }
        }

        result.AddRange(_defaultPhones!);
        return result;
    }
}
