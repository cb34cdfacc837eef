/*
 * Lists the diseases of one department section, keyed by SectionId, which MAUI Shell sets from the
 * query parameter of the same name. The page only supplies a title, a search setting and the data
 * call; filtering and opening a disease come from DiseaseListPageBase.
 */
using Microsoft.Maui.Controls;
using System.Threading.Tasks;
using static Bririvo.Site.Api.Abstractions.Data.Diseases;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    /// <summary>
    /// Страница со списком заболеваний для определенного подразделения.
    /// </summary>
    /// <seealso cref="Bririvo.Mobile.GALDEVAN.Pages.DiseaseListPageBase" />
    [QueryProperty(nameof(SectionId), nameof(SectionId))]
    public class DiseaseListByDepartmentSectionPage : DiseaseListPageBase
    {
        /// <summary>
        /// Идентификатор подразделения.
        /// </summary>
        public int SectionId { get; set; }
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        public DiseaseListByDepartmentSectionPage()
        {
            this.Title = "Специализация подразделения";

            // The search box can be collapsed on this page.
            this.SearchVisibility = SearchBoxVisibility.Collapsible;
        }

        /// <inheritdoc/>
        protected override async Task<object?> RetrieveDataAsync(bool refresh)
        {
            // SectionId stays 0 if the navigation query gave no value. A null result from the
            // service becomes null data rather than an exception.
            var result = await this.DataService.Diseases.GetDiseasesByDepartmentSection(this.SectionId, refresh);
            return result?.Data;
        }
    }
}
