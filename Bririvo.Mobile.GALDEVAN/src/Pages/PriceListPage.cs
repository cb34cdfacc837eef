/*
 * Seven price-list pages that differ only in their title and in which DataService.Prices call
 * fills them: all prices, or the prices of one department, section, diagnostic, employee,
 * operation or therapy. Each page overrides RetrieveDataAsync, passes the refresh flag through
 * unchanged and returns the result's Data, or null when the call itself gives null.
 * PriceListPageBase supplies the list control, the search placeholder and the filtering. The
 * filtered pages take their id from a Shell query parameter of the same name, through
 * QueryProperty.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages;

/// <summary>
/// Страница со всеми ценами.
/// </summary>
public class PriceListPage : PriceListPageBase
{
    public PriceListPage()
    {
        Title = "Стоимость услуг";
        // Only this page makes search collapsible. The filtered pages keep the search visibility
        // that AppListPage and PriceListPageBase give them.
        SearchVisibility = SearchBoxVisibility.Collapsible;
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        // Whether cached prices are reused is left to the Prices service, which receives refresh
        // as given.
        var result = await DataService.Prices.GetAllPrices(refresh);
        // A null result yields null data instead of a NullReferenceException.
        return result?.Data;
    }
}

/// <summary>
/// Страница с ценами отделения.
/// </summary>
[QueryProperty(nameof(DepartmentId), nameof(DepartmentId))]
public class PriceListByDepartmentPage : PriceListPageBase
{
    /// <summary>
    /// Shell sets this from the DepartmentId query parameter. If navigation supplies none, it stays
    /// 0 and 0 is sent as the id.
    /// </summary>
    public int DepartmentId { get; set; }

    public PriceListByDepartmentPage()
    {
        Title = "Прейскурант";
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        var result = await DataService.Prices.GetPricesByDepartment(DepartmentId, refresh);
        return result?.Data;
    }
}

/// <summary>
/// Страница с ценами подразделения.
/// </summary>
[QueryProperty(nameof(SectionId), nameof(SectionId))]
public class PriceListByDepartmentSectionPage : PriceListPageBase
{
    /// <summary>
    /// Set from the SectionId query parameter; left unset, it is 0.
    /// </summary>
    public int SectionId { get; set; }

    public PriceListByDepartmentSectionPage()
    {
        Title = "Прейскурант";
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        var result = await DataService.Prices.GetPricesByDepartmentSection(SectionId, refresh);
        return result?.Data;
    }
}

/// <summary>
/// Страница с ценами исследования.
/// </summary>
[QueryProperty(nameof(DiagnosticId), nameof(DiagnosticId))]
public class PriceListByDiagnosticPage : PriceListPageBase
{
    public int DiagnosticId { get; set; }

    public PriceListByDiagnosticPage()
    {
        Title = "Прейскурант";
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        var result = await DataService.Prices.GetPricesByDiagnostic(DiagnosticId, refresh);
        return result?.Data;
    }
}

/// <summary>
/// Страница с ценами специалиста.
/// </summary>
[QueryProperty(nameof(EmployeeId), nameof(EmployeeId))]
public class PriceListByEmployeePage : PriceListPageBase
{
    public int EmployeeId { get; set; }

    public PriceListByEmployeePage()
    {
        Title = "Прейскурант";
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        var result = await DataService.Prices.GetPricesByEmployee(EmployeeId, refresh);
        return result?.Data;
    }
}

/// <summary>
/// Страница с ценами операции.
/// </summary>
[QueryProperty(nameof(OperationId), nameof(OperationId))]
public class PriceListByOperationPage : PriceListPageBase
{
    public int OperationId { get; set; }

    public PriceListByOperationPage()
    {
        Title = "Прейскурант";
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        var result = await DataService.Prices.GetPricesByOperation(OperationId, refresh);
        return result?.Data;
    }
}

/// <summary>
/// Страница с ценами лечения.
/// </summary>
[QueryProperty(nameof(TherapyId), nameof(TherapyId))]
public class PriceListByTherapyPage : PriceListPageBase
{
    public int TherapyId { get; set; }

    public PriceListByTherapyPage()
    {
        Title = "Прейскурант";
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        var result = await DataService.Prices.GetPricesByTherapy(TherapyId, refresh);
        return result?.Data;
    }
}
