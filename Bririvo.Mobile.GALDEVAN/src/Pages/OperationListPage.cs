/*
 * Holds eight operation list pages. The full list passes true to the shared base, so operations
 * are grouped under department headings and the search box can be collapsed. Each of the other
 * seven passes false for a flat list, and they differ only in the id they filter by. That id
 * reaches the page as a Shell navigation query parameter of the same name. Every page supplies
 * RetrieveOperationsAsync, which the base calls from RetrieveDataAsync to get the operations. When
 * grouping is on, the base calls it only after the departments have loaded.
 */
using Microsoft.Maui.Controls;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using static Bririvo.Site.Api.Abstractions.Data.Operations.GetOperations;
using static Bririvo.Site.Api.Abstractions.Data.Operations.GetOperationsByArticle;
using static Bririvo.Site.Api.Abstractions.Data.Operations.GetOperationsByDepartment;
using static Bririvo.Site.Api.Abstractions.Data.Operations.GetOperationsByDepartmentSection;
using static Bririvo.Site.Api.Abstractions.Data.Operations.GetOperationsByDisease;
using static Bririvo.Site.Api.Abstractions.Data.Operations.GetOperationsByEmployee;
using static Bririvo.Site.Api.Abstractions.Data.Operations.GetOperationsByEquipment;
using static Bririvo.Site.Api.Abstractions.Data.Operations.GetOperationsByVideo;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class OperationListPage : OperationListPageBase
{
    public OperationListPage()
        : base(true)
    {
        Title = "Операции";
        // Only this page and the department page set a collapsible search box; the other pages
        // keep whatever the base list page uses.
        SearchVisibility = SearchBoxVisibility.Collapsible;
    }

    protected override async Task<object?> RetrieveOperationsAsync(bool refresh)
    {
        var response = await DataService.Operations.GetOperations(refresh);

        // A null response gives null rather than throwing, and the base passes that null on
        // unchanged.
        return response?.Data;
    }
}

/// <summary>
/// Shell copies the "ArticleId" query value into ArticleId before the page is shown; if the query
/// lacks it, the id stays 0 and 0 is sent to the service.
/// </summary>
[QueryProperty("ArticleId", "ArticleId")]
public class OperationListByArticlePage : OperationListPageBase
{
    public int ArticleId { get; set; }

    public OperationListByArticlePage()
        : base(false)
    {
        Title = "Эта статья об операциях";
    }

    protected override async Task<object?> RetrieveOperationsAsync(bool refresh)
    {
        // The refresh flag is passed straight through from the base, so pull-to-refresh and first
        // load use the same call.
        var response = await DataService.Operations.GetOperationsByArticle(ArticleId, refresh);

        return response?.Data;
    }
}

[QueryProperty("DepartmentId", "DepartmentId")]
public class OperationListByDepartmentPage : OperationListPageBase
{
    public int DepartmentId { get; set; }

    public OperationListByDepartmentPage()
        : base(false)
    {
        Title = "Операции в отделении";
        SearchVisibility = SearchBoxVisibility.Collapsible;
    }

    protected override async Task<object?> RetrieveOperationsAsync(bool refresh)
    {
        // Unlike the other filtered calls, this one takes an extra boolean, passed here as false.
        var response = await DataService.Operations.GetOperationsByDepartment(DepartmentId, refresh, false);

        return response?.Data;
    }
}

[QueryProperty("SectionId", "SectionId")]
public class OperationListByDepartmentSectionPage : OperationListPageBase
{
    public int SectionId { get; set; }

    public OperationListByDepartmentSectionPage()
        : base(false)
    {
        Title = "Операции в подразделении";
    }

    protected override async Task<object?> RetrieveOperationsAsync(bool refresh)
    {
        // Sections are a separate filter from departments, so a section id must not be passed to
        // the department call.
        var response = await DataService.Operations.GetOperationsByDepartmentSection(SectionId, refresh);

        return response?.Data;
    }
}

[QueryProperty("DiseaseId", "DiseaseId")]
public class OperationListByDiseasePage : OperationListPageBase
{
    public int DiseaseId { get; set; }

    public OperationListByDiseasePage()
        : base(false)
    {
        Title = "Операции при заболевании";
    }

    protected override async Task<object?> RetrieveOperationsAsync(bool refresh)
    {
        var response = await DataService.Operations.GetOperationsByDisease(DiseaseId, refresh);

        return response?.Data;
    }
}

[QueryProperty("EmployeeId", "EmployeeId")]
public class OperationListByEmployeePage : OperationListPageBase
{
    public int EmployeeId { get; set; }

    public OperationListByEmployeePage()
        : base(false)
    {
        Title = "Выполняет операции";
    }

    protected override async Task<object?> RetrieveOperationsAsync(bool refresh)
    {
        // The employee id selects the operations that employee performs, and the result is shown
        // flat like the other filtered pages.
        var response = await DataService.Operations.GetOperationsByEmployee(EmployeeId, refresh);

        return response?.Data;
    }
}

[QueryProperty("EquipmentId", "EquipmentId")]
public class OperationListByEquipmentPage : OperationListPageBase
{
    public int EquipmentId { get; set; }

    public OperationListByEquipmentPage()
        : base(false)
    {
        Title = "Операции, выполняемые на этом оборудовании";
    }

    protected override async Task<object?> RetrieveOperationsAsync(bool refresh)
    {
        var response = await DataService.Operations.GetOperationsByEquipment(EquipmentId, refresh);

        return response?.Data;
    }
}

[QueryProperty("VideoId", "VideoId")]
public class OperationListByVideoPage : OperationListPageBase
{
    public int VideoId { get; set; }

    public OperationListByVideoPage()
        : base(false)
    {
        Title = "Это видео об операциях";
    }

    protected override async Task<object?> RetrieveOperationsAsync(bool refresh)
    {
        // As in every filtered page, only the response's Data is returned, so any other response
        // content never reaches the base.
        var response = await DataService.Operations.GetOperationsByVideo(VideoId, refresh);

        return response?.Data;
    }
}
