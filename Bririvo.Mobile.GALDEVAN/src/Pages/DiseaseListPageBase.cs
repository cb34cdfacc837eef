/*
 * Shared base for every disease list page. It installs the DiseaseList view and filters items by
 * disease name, and selecting an item routes to that disease's details. Subclasses only set a
 * title and options and supply RetrieveDataAsync.
 */
using Microsoft.Maui.Controls;
using System;
using static Bririvo.Site.Api.Abstractions.Data.Diseases;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    /// <summary>
    /// Список заболеваний.
    /// </summary>
    public class DiseaseListPageBase : AppListPage
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public DiseaseListPageBase()
        {
            this.SearchPlaceholder = "Наименование заболевания";
            this.Content = new DiseaseList();
        }

        /// <inheritdoc/>
        protected override bool IsFilteredItem(object item)
        {
            // Every item must be a DiseaseItem, or the cast throws. Blank or whitespace search
            // text keeps all items; otherwise the match is a case-insensitive substring test on
            // Name, so "FLU" matches "Influenza".
            var disease = (DiseaseItem)item;
            return string.IsNullOrWhiteSpace(this.SearchText) || disease.Name.Contains(this.SearchText, StringComparison.OrdinalIgnoreCase);
        }

        /// <inheritdoc/>
        protected override string GetSelectedItemRoute(object selectedItem)
        {
            // The route is built from the disease Id alone.
            var disease = (DiseaseItem)selectedItem;
            return AppConstants.Routing.GetDiseaseDetails(disease.Id).Url;
        }
    }
}
