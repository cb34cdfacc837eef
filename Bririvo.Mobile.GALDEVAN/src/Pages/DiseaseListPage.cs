/*
 * Shows the full "what we treat" catalogue. It takes no query parameter and asks the data service
 * for all diseases with just the refresh flag, leaving display, search and navigation to
 * DiseaseListPageBase.
 */
using Microsoft.Maui.Controls;
using System.Threading.Tasks;
using static Bririvo.Site.Api.Abstractions.Data.Diseases;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    /// <summary>
    /// Страница с каталогом "Что мы лечим".
    /// </summary>
    public class DiseaseListPage : DiseaseListPageBase
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public DiseaseListPage()
        {
            this.Title = "Что мы лечим";

            this.SearchVisibility = SearchBoxVisibility.Collapsible;
        }

        /// <inheritdoc/>
        protected override async Task<object?> RetrieveDataAsync(bool refresh)
        {
            // Null-safe access gives null data when the service returns nothing.
            var result = await this.DataService.Diseases.GetDiseases(refresh);
            return result?.Data;
        }
    }
}
