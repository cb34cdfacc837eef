using Microsoft.Maui.Controls;
using static Bririvo.Site.Api.Abstractions.Data.Diseases;
using System.Threading.Tasks;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    /// <summary>
    /// Страница со списком заболеваний, для которых выполняется определенная операция.
    /// </summary>
    [QueryProperty(nameof(OperationId), nameof(OperationId))]
    public class DiseaseListByOperationPage : DiseaseListPageBase
    {
        /// <summary>
        /// Идентификатор операции.
        /// </summary>
        public int OperationId { get; set; }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public DiseaseListByOperationPage()
        {
            // Unlike the department and doctor lists, this page leaves search visibility
            // unchanged.
            this.Title = "Операция выполняется при заболеваниях";
        }

        /// <inheritdoc/>
        protected override async Task<object?> RetrieveDataAsync(bool refresh)
        {
            // OperationId is taken from the query key "OperationId", so the navigating page must
            // use that exact name.
            var result = await this.DataService.Diseases.GetDiseasesByOperation(this.OperationId, refresh);
            // A null response gives null instead of an exception.
            return result?.Data;
        }
    }
}
