/*
 * Shows a department's description page by building its address from the department id passed in
 * as a navigation query parameter, and sets the title whenever data is requested.
 */
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    [QueryProperty(nameof(DepartmentId), nameof(DepartmentId))]
    public class DepartmentDescriptionPage : AppDetailsWebPage
    {
        #region Свойства

        public int DepartmentId { get; set; }

        #endregion Свойства

        #region Методы

        protected override Task<object> RetrieveDataAsync(bool refresh)
        {
            Title = "Об отделении";
            // If no id is passed, DepartmentId keeps the int default of 0, so the address ends in
            // /0.
            Url = $"https://hospital-portal.example/MobileApp/Departments/Description/{DepartmentId}";
            return Task.FromResult<object?>(null);
        }

        #endregion Методы
    }
}
