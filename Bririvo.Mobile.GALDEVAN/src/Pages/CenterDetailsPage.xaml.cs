/*
 * Shows one center's details: the CenterKey query parameter builds the web page URL and selects
 * the matching center from the centers list, which is reloaded when refresh is set. The bottom
 * sheet is enabled when that center has a gallery, departments or a head, and icon-button taps
 * navigate to the related page.
 */
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using static Bririvo.Site.Api.Abstractions.Data.Centers;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Common.Mobile.Abstractions.Routing;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(CenterKey), nameof(CenterKey))]
public partial class CenterDetailsPage : AppDetailsWebPage
{
  public string CenterKey { get; set; }

  public CenterDetailsPage()
  {
    InitializeComponent();
  }

  protected override async Task<object> RetrieveDataAsync(bool refresh)
  {
    Url = $@"https://center-site.example/MobileApp/Centers/{CenterKey}";

    var result = await DataService.Centers.GetCenters(refresh);
    // If the list is null or no center matches, item is null, so BottomSheetEnabled keeps its
    // previous value and null is returned.
    var item = result?.Data?.FirstOrDefault(o => o.Key == CenterKey);

    if(item != null)
    {
      BottomSheetEnabled = 
        item != null &&
          (item.ImageGalleryId.HasValue ||
            item.DepartmentIds.Count > 0 ||
            item.HeadEmployeeId.HasValue);
    }

    return item;
  }

  protected override async Task NavigateAsync(object obj)
  {
    var data = (CenterItem) Data;

    if(obj is IconButtonCollectionItem item)
    {
      RouteData routeData = null;

      // A key outside these three cases leaves routeData null, so the tap does not navigate.
      switch(item.Key)
      {
        case "Head":
          routeData = AppConstants.Routing.GetEmployeeDetails(data.HeadEmployeeId.Value);
          break;

        case "Departments":
          routeData = AppConstants.Routing.GetDepartmentListByIds(data.DepartmentIds, "Отделения Центра");
          break;

        case "ImageGallery":
          routeData = AppConstants.Routing.GetImageGallery(data.ImageGalleryId.Value);
          break;
      }

      if(routeData != null)
        await Shell.Current.GoToAsync(routeData.Url, routeData.Parameters);
    }
  }
}
