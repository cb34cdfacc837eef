/*
 * Lists the diseases of one department. MAUI Shell fills DepartmentId from the navigation query
 * parameter of the same name. RetrieveDataAsync passes it to the disease data service, and
 * DiseaseListPageBase handles listing, search and item navigation.
 */
using Microsoft.Maui.Controls;
using static Bririvo.Site.Api.Abstractions.Data.Diseases;
using System.Threading.Tasks;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    /// <summary>
    /// Страница со списком заболеваний для определенного отделения.
    /// </summary>
    [QueryProperty(nameof(DepartmentId), nameof(DepartmentId))]
    public class DiseaseListByDepartmentPage : DiseaseListPageBase
    {
        /// <summary>
        /// Идентификатор отделения.
        /// </summary>
        public int DepartmentId { get; set; }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public DiseaseListByDepartmentPage()
        {
            this.Title = "Специализация отделения";

            // Makes the search box collapsible on this page.
            this.SearchVisibility = Microsoft.Maui.Controls.SearchBoxVisibility.Collapsible;
        }

        /// <inheritdoc/>
        protected override async Task<object?> RetrieveDataAsync(bool refresh)
        {
            // The refresh flag is passed through unchanged. A null response yields null instead of
            // throwing, and otherwise only its Data part goes back to the base page.
            var result = await this.DataService.Diseases.GetDiseasesByDepartment(this.DepartmentId, refresh);
            return result?.Data;
        }
    }
}
