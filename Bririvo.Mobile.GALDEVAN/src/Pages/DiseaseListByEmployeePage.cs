/*
 * Lists the diseases a doctor specialises in. MAUI Shell copies the EmployeeId query parameter
 * into the property, and RetrieveDataAsync sends it with the refresh flag to the disease data
 * service. DiseaseListPageBase supplies search and navigation to disease details.
 */
using Microsoft.Maui.Controls;
using static Bririvo.Site.Api.Abstractions.Data.Diseases;
using System.Threading.Tasks;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    /// <summary>
    /// Страница со списком заболеваний, для которых врач является специалистом.
    /// </summary>
    [QueryProperty(nameof(EmployeeId), nameof(EmployeeId))]
    public class DiseaseListByEmployeePage : DiseaseListPageBase
    {
        /// <summary>
        /// Идентификатор врача.
        /// </summary>
        public int EmployeeId { get; set; }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public DiseaseListByEmployeePage()
        {
            this.Title = "Специализация врача";

            // Makes the search box collapsible here.
            this.SearchVisibility = Microsoft.Maui.Controls.SearchBoxVisibility.Collapsible;
        }

        /// <inheritdoc/>
        protected override async Task<object?> RetrieveDataAsync(bool refresh)
        {
            // Only the Data of the response is returned, and it is null when the response itself
            // is null.
            var result = await this.DataService.Diseases.GetDiseasesByEmployee(this.EmployeeId, refresh);
            return result?.Data;
        }
    }
}
