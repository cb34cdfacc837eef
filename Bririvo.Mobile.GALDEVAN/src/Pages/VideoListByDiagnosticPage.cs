/*
 * Lists the videos about one diagnostic study, chosen by the DiagnosticId query parameter, through
 * the shared paged video list under a fixed title.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages;

[global::Microsoft.Maui.Controls.QueryProperty("DiagnosticId", "DiagnosticId")]
public class VideoListByDiagnosticPage : VideoListPageBase
{
    // СПЕЦКОНСТРУКТОРЫ
    #region .ctor

    public VideoListByDiagnosticPage()
        : base()
    {
        Title = "Видео об этом исследовании";
    }

    #endregion


    // СВОЙСТВА
    #region Свойства

    /// <summary>
    ///     Сопоставленный свойству навигации query-параметр. Код исследования.
    /// </summary>
    public int DiagnosticId { get; set; }

    #endregion

    // ПЕРЕОПРЕДЕЛЕННЫЕ МЕТОДЫ
    #region Переопределенные методы

    protected override async Task<object> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        // The paging window and the refresh flag are passed through unchanged; a null response
        // becomes null.
        return (await DataService.Videos
            .GetVideosByDiagnostic(DiagnosticId, skip, take, refresh))?.Data;
    }

    #endregion
}
