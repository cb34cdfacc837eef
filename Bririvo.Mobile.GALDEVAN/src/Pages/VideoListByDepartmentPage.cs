/*
 * Lists the videos linked to a department, chosen by the DepartmentId query parameter, using the
 * shared paged video list with a fixed title.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages;

[global::Microsoft.Maui.Controls.QueryProperty("DepartmentId", "DepartmentId")]
public class VideoListByDepartmentPage : VideoListPageBase
{
    // СПЕЦКОНСТРУКТОРЫ
    #region .ctor

    public VideoListByDepartmentPage()
        : base()
    {
        Title = "Видео об отделении";
    }

    #endregion

    // СВОЙСТВА
    #region Свойства

    /// <summary>
    ///     Сопоставленный свойству навигации query-параметр. Код отделения.
    /// </summary>
    public int DepartmentId { get; set; }

    #endregion

    // ПЕРЕОПРЕДЕЛЕННЫЕ МЕТОДЫ
    #region Переопределенные методы

    protected override async Task<object> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        // Skip and take come from the base paging and refresh is passed through; a null response
        // gives null.
        return (await DataService.Videos
            .GetVideosByDepartment(DepartmentId, skip, take, refresh))?.Data;
    }

    #endregion
}
