using Microsoft.Maui.Controls;
using System.Threading.Tasks;
using static Bririvo.Site.Api.Abstractions.Data.Diseases;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    /// <summary>
    /// Страница со списком заболеваний, для которых выполняется определенное диагностическое исследование.
    /// </summary>
    [QueryProperty(nameof(DiagnosticId), nameof(DiagnosticId))]
    public class DiseaseListByDiagnosticPage : DiseaseListPageBase
    {
        /// <summary>
        /// Идентификатор диагностического исследования.
        /// </summary>
        public int DiagnosticId { get; set; }
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        public DiseaseListByDiagnosticPage()
        {
            // No search box is enabled here; the list uses the base page's default search
            // visibility.
            this.Title = "Исследование выполняется при заболеваниях";
        }

        /// <inheritdoc/>
        protected override async Task<object?> RetrieveDataAsync(bool refresh)
        {
            // DiagnosticId arrives through the QueryProperty mapping; renaming the property
            // changes the expected query key too.
            var result = await this.DataService.Diseases.GetDiseasesByDiagnostic(this.DiagnosticId, refresh);
            // Null result or Data both produce null for the base page.
            return result?.Data;
        }
    }
}
