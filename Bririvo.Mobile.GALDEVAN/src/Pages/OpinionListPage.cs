/*
 * Defines patient opinion list pages that differ only in title, in which navigation query value
 * they receive and in which DataService method fills them. Each subclass's RetrieveDataAsync
 * forwards the skip and take it is given, the literal 200 and the refresh flag, and returns the
 * response's Data. A null response gives null. The shared base supplies the OpinionList view and
 * turns a selected OpinionItem into the opinion details route.
 */
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using static Bririvo.Site.Api.Abstractions.Data.Opinions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class OpinionListPage : OpinionListPageBase
{
    public OpinionListPage() : base()
    {
        Title = "Отзывы пациентов";
    }
    protected override async Task<object?> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        // This is the unfiltered list, so no id is passed, only paging and the refresh flag.
        var data = await DataService.Opinions.GetOpinions(skip, take, 200, refresh);
        return data?.Data;
    }
}

/// <summary>
/// DepartmentId is bound from the "DepartmentId" query value; if navigation omits it, it stays 0
/// and 0 is sent to the service.
/// </summary>
[QueryProperty(nameof(DepartmentId), "DepartmentId")]
public class OpinionListByDepartmentPage : OpinionListPageBase
{
    public int DepartmentId { get; set; }
    public OpinionListByDepartmentPage() : base()
    {
        Title = "Отзывы об отделении";
    }
    protected override async Task<object?> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        var data = await DataService.Opinions.GetOpinionsByDepartment(DepartmentId, skip, take, 200, refresh);
        return data?.Data;
    }
}
/// <summary>
/// Same pattern as the department page, keyed by the "DiagnosticId" query value.
/// </summary>
[QueryProperty(nameof(DiagnosticId), "DiagnosticId")]
public class OpinionListByDiagnosticPage : OpinionListPageBase
{
    public int DiagnosticId { get; set; }
    public OpinionListByDiagnosticPage() : base()
    {
        Title = "Отзывы об этом методе диагностики";
    }
    protected override async Task<object?> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        var data = await DataService.Opinions.GetOpinionsByDiagnostic(DiagnosticId, skip, take, 200, refresh);
        return data?.Data;
    }
}
/// <summary>
/// Same pattern, keyed by the "DiseaseId" query value.
/// </summary>
[QueryProperty(nameof(DiseaseId), "DiseaseId")]
public class OpinionListByDiseasePage : OpinionListPageBase
{
    public int DiseaseId { get; set; }
    public OpinionListByDiseasePage() : base()
    {
        Title = "Отзывы о лечении данного заболевания";
    }
    protected override async Task<object?> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        var data = await DataService.Opinions.GetOpinionsByDisease(DiseaseId, skip, take, 200, refresh);
        return data?.Data;
    }
}
/// <summary>
/// Same pattern, keyed by the "EmployeeId" query value.
/// </summary>
[QueryProperty(nameof(EmployeeId), "EmployeeId")]
public class OpinionListByEmployeePage : OpinionListPageBase
{
    public int EmployeeId { get; set; }
    public OpinionListByEmployeePage() : base()
    {
        Title = "Отзывы об этом специалисте";
    }
    protected override async Task<object?> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        var data = await DataService.Opinions.GetOpinionsByEmployee(EmployeeId, skip, take, 200, refresh);
        return data?.Data;
    }
}
/// <summary>
/// Same pattern, keyed by the "OperationId" query value.
/// </summary>
[QueryProperty(nameof(OperationId), "OperationId")]
public class OpinionListByOperationPage : OpinionListPageBase
{
    public int OperationId { get; set; }
    public OpinionListByOperationPage() : base()
    {
        Title = "Отзывы об этой операции";
    }
    protected override async Task<object?> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        var data = await DataService.Opinions.GetOpinionsByOperation(OperationId, skip, take, 200, refresh);
        return data?.Data;
    }
}
/// <summary>
/// Same pattern, keyed by the "TherapyId" query value.
/// </summary>
[QueryProperty(nameof(TherapyId), "TherapyId")]
public class OpinionListByTherapyPage : OpinionListPageBase
{
    public int TherapyId { get; set; }
    public OpinionListByTherapyPage() : base()
    {
        Title = "Отзывы об этом методе лечения";
    }
    protected override async Task<object?> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        var data = await DataService.Opinions.GetOpinionsByTherapy(TherapyId, skip, take, 200, refresh);
        return data?.Data;
    }
}

public abstract class OpinionListPageBase : AppListPage
{
    /// <summary>
    /// Holds the same value as the literal 200 that every subclass passes to its service call.
    /// </summary>
    protected const int CHUNK_LENGTH = 200;
    public OpinionListPageBase() : base(true, 30)
    {
        // Every derived page shows an OpinionList created here, with RemainingItemsThreshold set
        // to 5.
        Content = new OpinionList() { RemainingItemsThreshold = 5 };
    }
    protected override string? GetSelectedItemRoute(object selectedItem)
    {
        // The cast throws if the selected item is not an OpinionItem; only the route's Url is
        // returned, and its Parameters are not used.
        var route = AppConstants.Routing.GetOpinionDetails(((OpinionItem)selectedItem).Id);
        return route.Url;
    }
}
