/*
 * Shows a doctor's biography as a web page rather than loaded data. EmployeeId comes from the
 * Shell query parameter of the same name, and the page URL is built from it.
 */
using Microsoft.Maui.Controls;
using System.Threading.Tasks;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    /// <summary>
    /// Страница с биографией врача.
    /// </summary>
    [QueryProperty(nameof(EmployeeId), nameof(EmployeeId))]
    public class EmployeeDescriptionPage : AppDetailsWebPage
    {
        /// <summary>
        /// Идентификатор врача.
        /// </summary>
        public int EmployeeId { get; set; }

        /// <inheritdoc/>
        protected override async Task<object?> RetrieveDataAsync(bool refresh)
        {
            this.Title = "Биография";

            // EmployeeId is the last path segment, so its value picks which doctor's page loads.
            this.Url = $"https://clinic.example/MobileApp/Employees/Description/{this.EmployeeId}";
            // No data object is fetched, so null is returned as the result.
            return await Task.FromResult<object?>(null);
        }
    }
}
