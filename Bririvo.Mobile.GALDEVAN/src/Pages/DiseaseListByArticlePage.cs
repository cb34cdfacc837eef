using Microsoft.Maui.Controls;
using static Bririvo.Site.Api.Abstractions.Data.Diseases;
using System.Threading.Tasks;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    /// <summary>
    /// Страница со списком заболеваний, для которых написана текущая статья.
    /// </summary>
    [QueryProperty(nameof(ArticleId), nameof(ArticleId))]
    public class DiseaseListByArticlePage : DiseaseListPageBase
    {
        /// <summary>
        /// Идентификатор статьи.
        /// </summary>
        public int ArticleId { get; set; }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public DiseaseListByArticlePage()
        {
            this.Title = "Эта статья о заболеваниях";
        }

        /// <inheritdoc/>
        protected override async Task<object?> RetrieveDataAsync(bool refresh)
        {
            // ArticleId is set by Shell from the query string before data is loaded; if the query
            // omits it, it stays 0 and that id is requested.
            var result = await this.DataService.Diseases.GetDiseasesByArticle(this.ArticleId, refresh);
            // A missing response yields null rather than throwing.
            return result?.Data;
        }
    }
}
