/*
 * Lists the videos about one operation, chosen by the OperationId query parameter, through the
 * shared paged video list with a fixed title.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages;

[global::Microsoft.Maui.Controls.QueryProperty("OperationId", "OperationId")]
public class VideoListByOperationPage : VideoListPageBase
{
    // СПЕЦКОНСТРУКТОРЫ
    #region .ctor

    public VideoListByOperationPage()
        : base()
    {
        Title = "Видео об этой операции";
    }

    #endregion

    // СВОЙСТВА
    #region Свойства

    /// <summary>
    ///     Сопоставленный свойству навигации query-параметр. Код операции.
    /// </summary>
    public int OperationId { get; set; }

    #endregion

    // ПЕРЕОПРЕДЕЛЕННЫЕ МЕТОДЫ
    #region Переопределенные методы

    protected override async Task<object> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        // The base paging supplies skip and take, and refresh is passed through; a null response
        // gives null.
        return (await DataService.Videos
            .GetVideosByOperation(OperationId, skip, take, refresh))?.Data;
    }

    #endregion
}
