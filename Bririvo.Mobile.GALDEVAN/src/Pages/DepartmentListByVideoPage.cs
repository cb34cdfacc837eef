/*
 * Loads the departments linked to one video, identified by the VideoId query property, and shows
 * them ungrouped; the base class handles name search and opening a department's details.
 */
#nullable enable

using static Bririvo.Site.Api.Abstractions.Data.Videos;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(VideoId), nameof(VideoId))]
public class DepartmentListByVideoPage : DepartmentListPageBase
{
    public int VideoId { get; set; }

    /// <summary>
    /// Flat list of the departments a video refers to.
    /// </summary>
    public DepartmentListByVideoPage() : base(false)
    {
        Title = "Это видео об отделениях";
    }

    protected override async Task<object?> RetrieveDepartmentsAsync(bool refresh)
    {
        var result = await DataService.Departments.GetDepartmentsByVideo(VideoId, refresh);
        // A missing result or missing Data yields null instead of a list.
        return result?.Data;
    }
}
