/*
 * Base of the price-list pages. It shows the data in a PriceList control and keeps the PriceItems
 * whose name or code contains SearchText, ignoring case; subclasses supply the data.
 */
using static Bririvo.Site.Api.Abstractions.Data.Prices;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

/// <summary>
/// Список цен.
/// </summary>
public class PriceListPageBase : AppListPage
{
    public PriceListPageBase()
    {
        SearchPlaceholder = "Наименование или код услуги";
        Content = new PriceList();
    }

    /// <inheritdoc/>
    protected override bool IsFilteredItem(object item)
    {
        var price = (PriceItem)item;
        // A blank search keeps every item. An item without a Code can match only by its name.
        return string.IsNullOrWhiteSpace(SearchText) ||
            price.Name.Contains(SearchText, StringComparison.OrdinalIgnoreCase) ||
            price.Code?.Contains(SearchText, StringComparison.OrdinalIgnoreCase) == true;
    }
}
