/*
 * Lists the videos about a treatment method, chosen by the TherapyId query parameter, using the
 * shared paged video list under a fixed title.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages;

[global::Microsoft.Maui.Controls.QueryProperty("TherapyId", "TherapyId")]
public class VideoListByTherapyPage : VideoListPageBase
{
    // СПЕЦКОНСТРУКТОРЫ
    #region .ctor

    public VideoListByTherapyPage()
        : base()
    {
        Title = "Видео об этом методе лечения";
    }

    #endregion

    // СВОЙСТВА
    #region Свойства

    /// <summary>
    ///     Сопоставленный свойству навигации query-параметр. Код метода лечения.
    /// </summary>
    public int TherapyId { get; set; }

    #endregion

    // ПЕРЕОПРЕДЕЛЕННЫЕ МЕТОДЫ
    #region Переопределенные методы

    protected override async Task<object> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        // Skip, take and refresh are passed through unchanged; a null response from the service
        // becomes null.
        return (await DataService.Videos
            .GetVideosByTherapy(TherapyId, skip, take, refresh))?.Data;
    }

    #endregion
}
