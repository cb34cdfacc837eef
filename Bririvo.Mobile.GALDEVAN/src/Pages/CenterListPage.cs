/*
 * Lists centers: the base page installs a CenterList view and turns a selected CenterItem into its
 * details route by key, while the concrete page loads all centers at once, ignoring skip and take.
 */
using Microsoft.Extensions.Logging;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using static Bririvo.Site.Api.Abstractions.Data.Centers;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    public class CenterListPage : CenterListPageBase
    {
        public CenterListPage()
        {
            Title = "Специализированные Центры";
        }

        protected override async Task<object> RetrieveDataAsync(int skip, int take, bool refresh)
        {
            var centers = await DataService.Centers.GetCenters(refresh);
            // Yields null when the service returns no result.
            return centers?.Data;
        }
    }

    public abstract class CenterListPageBase : AppListPage
    {
        public CenterListPageBase()
        {
            Content = new CenterList();
        }

        protected override string? GetSelectedItemRoute(object selectedItem)
        {
            // Throws InvalidCastException for any item that is not a CenterItem.
            var center = (CenterItem)selectedItem;
            return AppConstants.Routing.GetCenterDetails(center.Key).Url;
        }
    }
}
