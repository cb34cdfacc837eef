/*
 * Lists the videos that feature an employee, chosen by the EmployeeId query parameter, using the
 * shared paged video list with a fixed title.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages;

[global::Microsoft.Maui.Controls.QueryProperty("EmployeeId", "EmployeeId")]
public class VideoListByEmployeePage : VideoListPageBase
{
    // СПЕЦКОНСТРУКТОРЫ
    #region .ctor

    public VideoListByEmployeePage()
        : base()
    {
        Title = "Видео с участием этого сотрудника";
    }

    #endregion

    // СВОЙСТВА
    #region Свойства

    /// <summary>
    ///     Сопоставленный свойству навигации query-параметр. Код сотрудника.
    /// </summary>
    public int EmployeeId { get; set; }

    #endregion

    // ПЕРЕОПРЕДЕЛЕННЫЕ МЕТОДЫ
    #region Переопределенные методы

    protected override async Task<object> RetrieveDataAsync(int skip, int take, bool refresh)
    {
        // Skip, take and refresh are passed through as given; if the response is null the page
        // gets null.
        return (await DataService.Videos
            .GetVideosByEmployee(EmployeeId, skip, take, refresh))?.Data;
    }

    #endregion
}
