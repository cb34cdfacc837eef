/*
 * Loads the departments linked to one review, identified by the OpinionId query property, and
 * shows them ungrouped; the base class handles name search and opening a department's details.
 */
#nullable enable

using static Bririvo.Site.Api.Abstractions.Data.Opinions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(OpinionId), nameof(OpinionId))]
public class DepartmentListByOpinionPage : DepartmentListPageBase
{
    public int OpinionId { get; set; }

    /// <summary>
    /// Flat list of the departments a review refers to.
    /// </summary>
    public DepartmentListByOpinionPage() : base(false)
    {
        Title = "Этот отзыв об отделениях";
    }

    protected override async Task<object?> RetrieveDepartmentsAsync(bool refresh)
    {
        var result = await DataService.Departments.GetDepartmentsByOpinion(OpinionId, refresh);
        // A missing result or missing Data yields null instead of a list.
        return result?.Data;
    }
}
