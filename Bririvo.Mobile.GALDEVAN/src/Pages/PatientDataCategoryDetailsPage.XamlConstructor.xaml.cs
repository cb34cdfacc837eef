/*
 * Code-behind for a details page that builds its XAML-defined view when constructed and receives
 * Shell navigation query values through IQueryAttributable.
 */
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;
using System.Collections.Generic;
using Bririvo.Common.Mobile.Messages.Patients;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Mobile.GALDEVAN.ViewModels.Patients.DataCategories;
using Bririvo.Mobile.GALDEVAN.ViewModels.Patients.DataCategories.Menu;
using Bririvo.Services.Device.Mobile;
using Bririvo.Services.Patients.Mobile;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class PatientDataCategoryDetailsPage : AppDetailsPage, IQueryAttributable
{
   public PatientDataCategoryDetailsPage()
   {
      // Loads the page's XAML markup; elements named in that markup are null until this runs.
      this.InitializeComponent();
   }

   /// <summary>
   /// MAUI Shell calls this with the navigation query values when it routes to this page.
   /// </summary>
   public async void ApplyQueryAttributes(IDictionary<string, object> parentValues)
   {
   }
}
