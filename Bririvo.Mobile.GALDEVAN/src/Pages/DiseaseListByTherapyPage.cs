using Microsoft.Maui.Controls;
using static Bririvo.Site.Api.Abstractions.Data.Diseases;
using System.Threading.Tasks;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    /// <summary>
    /// Страница со списком заболеваний, для которых выполняется определенное лечение.
    /// </summary>
    [QueryProperty(nameof(TherapyId), nameof(TherapyId))]
    public class DiseaseListByTherapyPage : DiseaseListPageBase
    {
        /// <summary>
        /// Идентификатор терапии.
        /// </summary>
        public int TherapyId { get; set; }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public DiseaseListByTherapyPage()
        {
            // Search visibility is left at the base default.
            this.Title = "Лечение выполняется при заболеваниях";
        }

        /// <inheritdoc/>
        protected override async Task<object?> RetrieveDataAsync(bool refresh)
        {
            // TherapyId comes from the query string; if it is absent, 0 is sent.
            var result = await this.DataService.Diseases.GetDiseasesByTherapy(this.TherapyId, refresh);
            // Returns null when there is no result.
            return result?.Data;
        }
    }
}
