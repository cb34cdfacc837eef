using Microsoft.Maui.Controls;
using static Bririvo.Site.Api.Abstractions.Data.Diseases;
using System.Threading.Tasks;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    /// <summary>
    /// Страница со списком заболеваний, о которых рассказывает видео.
    /// </summary>
    [QueryProperty(nameof(VideoId), nameof(VideoId))]
    public class DiseaseListByVideoPage : DiseaseListPageBase
    {
        /// <summary>
        /// Идентификатор видео.
        /// </summary>
        public int VideoId { get; set; }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public DiseaseListByVideoPage()
        {
            // Search visibility is not set, so the base default applies.
            this.Title = "Это видео о заболеваниях";
        }

        /// <inheritdoc/>
        protected override async Task<object?> RetrieveDataAsync(bool refresh)
        {
            // VideoId is bound by name from the route query; renaming the property breaks the
            // binding.
            var result = await this.DataService.Diseases.GetDiseasesByVideo(this.VideoId, refresh);
            // Null result yields null data.
            return result?.Data;
        }
    }
}
