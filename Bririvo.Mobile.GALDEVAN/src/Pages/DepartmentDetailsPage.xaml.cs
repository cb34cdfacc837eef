/*
 * Shows one department's details in a .NET MAUI Shell page and sends taps on its icon buttons to
 * related pages. Shell fills DepartmentId from the navigation query. RetrieveDataAsync loads the
 * department with that id through the shared data service. NavigateAsync then reads the loaded
 * result from the base page's Data and builds a route for the tapped item. Both overrides are
 * called from AppDetailsPage, so DepartmentId has to be set before data is loaded.
 */
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Bririvo.Common.Mobile.Abstractions.Routing;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using static Bririvo.Site.Api.Abstractions.Data.Departments;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    [QueryProperty(nameof(DepartmentId), "DepartmentId")]
    public partial class DepartmentDetailsPage : AppDetailsPage
    {
        /// <summary>
        /// Shell sets this from the "DepartmentId" query parameter through the QueryProperty
        /// attribute. It stays 0 when the route carries no such parameter.
        /// </summary>
        public int DepartmentId { get; set; }

        public DepartmentDetailsPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }

        protected override async Task<object?> RetrieveDataAsync(bool refresh)
        {
            // The refresh flag is passed to the data service unchanged.
            var data = await DataService.Departments.GetDepartmentDetails(DepartmentId, refresh);

            // Returns the inner payload, or null when the service returned null, so a missing
            // result gives null data rather than an exception here.
            return data?.Data;
        }

        protected override async Task NavigateAsync(object? obj)
        {
            // Assumes Data holds the department result loaded by RetrieveDataAsync. The cast runs
            // before the tapped object is checked.
            var department = (GetDepartmentDetails.Result) Data!;

            // Only icon button collection items lead to navigation; any other object is ignored.
            if (obj is IconButtonCollectionItem item)
            {
                RouteData? routeData = null;

                // Each Key maps to the route for one section, and most routes are built from the
                // department id. A Key with no matching case leaves routeData null.
                switch (item.Key)
                {
                    case "Description":
                    {
                        routeData = AppConstants.Routing.GetDepartmentDescription(department.Id);

                        break;
                    }
                    case "Phones":
                    {
                        routeData = AppConstants.Routing.GetDepartmentPhoneList(department.Id);

                        break;
                    }
                    case "Sections":
                    {
                        routeData = AppConstants.Routing.GetDepartmentSectionList(department.Id);

                        break;
                    }
                    case "Prices":
                    {
                        routeData = AppConstants.Routing.GetPriceListByDepartment(department.Id);

                        break;
                    }
                    case "Employees":
                    {
                        routeData = AppConstants.Routing.GetEmployeeListByDepartment(department.Id);

                        break;
                    }
                    case "Equipments":
                    {
                        routeData = AppConstants.Routing.GetEquipmentListByDepartment(department.Id);

                        break;
                    }
                    case "Diagnostics":
                    {
                        routeData = AppConstants.Routing.GetDiagnosticListByDepartment(department.Id);

                        break;
                    }
                    case "Therapies":
                    {
                        routeData = AppConstants.Routing.GetTherapyListByDepartment(department.Id);

                        break;
                    }
                    case "Operations":
                    {
                        routeData = AppConstants.Routing.GetOperationListByDepartment(department.Id);

                        break;
                    }
                    case "Diseases":
                    {
                        routeData = AppConstants.Routing.GetDiseaseListByDepartment(department.Id);

                        break;
                    }
                    case "ImageGallery":
                    {
                        // ImageGalleryId is nullable, and .Value throws InvalidOperationException
                        // when it is null, so this key works only for departments that have a
                        // gallery.
                        routeData = AppConstants.Routing.GetImageGallery(department.ImageGalleryId!.Value);

                        break;
                    }
                    case "Videos":
                    {
                        routeData = AppConstants.Routing.GetVideoListByDepartment(department.Id);

                        break;
                    }
                    case "Panorama":
                    {
                        // The panorama route is built from PanoramaKey instead of the department
                        // id.
                        routeData = AppConstants.Routing.GetTourByKey(department.PanoramaKey);

                        break;
                    }
                    case "Articles":
                    {
                        routeData = AppConstants.Routing.GetArticleListByDepartment(department.Id);

                        break;
                    }
                    case "Opinions":
                    {
                        routeData = AppConstants.Routing.GetOpinionListByDepartment(department.Id);

                        break;
                    }
                }

                // Keys that matched no case end here without navigating.
                if (routeData != null)
                {
                    // Navigates through Shell using the route's URL and its parameter set.
                    await Shell.Current.GoToAsync(routeData.Url, routeData.Parameters);
                }
            }
        }
    }
}
