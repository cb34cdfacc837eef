/*
 * Base for the equipment list pages: it sets a name search placeholder and hosts an EquipmentList
 * control, grouped or flat as the subclass asks. It keeps items whose name contains the search
 * text and sends a tapped item to its details route by Id.
 */
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    public class EquipmentListPageBase : AppListPage
    {
        public EquipmentListPageBase(bool isGrouped)
        {
            SearchPlaceholder = "Наименование";

            Content = new Controls.EquipmentList
            {
                IsGrouped = isGrouped
            };
        }

        protected override bool IsFilteredItem(object item)
        {
            var e = (Site.Api.Abstractions.Data.Equipments.EquipmentItem) item;
            // Blank or whitespace search text keeps every item; otherwise matching is a
            // case-insensitive substring test, so "scan" matches "CT Scanner".
            return string.IsNullOrWhiteSpace(SearchText) || e.Name.Contains(SearchText, StringComparison.OrdinalIgnoreCase);
        }

        protected override string? GetSelectedItemRoute(object selectedItem)
        {
            var item = (Site.Api.Abstractions.Data.Equipments.EquipmentItem) selectedItem;
            return AppConstants.Routing.GetEquipmentDetails(item.Id).Url;
        }
    }
}
