/*
 * Groups the filtered PatientDataListItem objects into titled sections for the grouped list
 * control that the constructor sets as the page content.
 */
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.Model;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public abstract class PatientDataListPageBase : PatientListPage
{
    public PatientDataListPageBase()
    {
        Content = new PatientDataList { IsGrouped = true };
    }

    protected override IEnumerable<object> CreateDataItems(IEnumerable<object> filtered)
    {
        var result = new List<TitleGroup>();
        var items = filtered.Cast<PatientDataListItem>();
        // Distinct compares the anonymous type by GroupTitle, year and month name, so each
        // combination makes one group, in order of first appearance.
        foreach (var group in items.Select(o => new { Title = o.GroupTitle, Year = o.GroupDate?.ToString("yyyy"), Month = o.GroupDate?.ToString("MMMM") }).Distinct().ToList())
        {
            // Without a title, the header is the year followed by the month name in the current
            // culture.
            var currentGroup = new TitleGroup(group.Title ?? group.Year + " " + group.Month);
            result.Add(currentGroup);
            foreach (var item in items.Where(o => (group.Title != null && o.GroupTitle == group.Title) || (group.Year != null && o.GroupDate.HasValue && o.GroupDate.Value.ToString("yyyy") == group.Year && o.GroupDate.Value.ToString("MMMM") == group.Month)))
            {
                currentGroup.Add(item);
            }
        }

        return result;
    }
}
