/*
 * Declares a details page that gets its data loading from the data page base and its look from a
 * control template in application resources. It also gives subclasses access to the scroll view
 * named in that template.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Bririvo.Common.Mobile.Messages.Patients;
using Bririvo.Common.Mobile.Messages.Users;
using Bririvo.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Users.Mobile.GALDEVAN;
using Bririvo.Common.Mobile;
using Bririvo.Common.Mobile.Abstractions;
using Bririvo.Services.Device.Mobile.Abstractions;
using Bririvo.Services.Users.Mobile.Abstractions;
using Bririvo.Services.Device.Mobile.GALDEVAN;
#nullable disable

namespace Bririvo.Mobile.GALDEVAN.Pages.Base;

/// <summary>
/// Страница деталей.
/// </summary>
public partial class AppDetailsPage
{
	#region AppDetailsPageControlTemplate.axaml.
	#region Контролы (свойство x:Name).
	/// <summary>
	/// ScrollView для отображения деталей.
	/// </summary>
	protected ScrollView GetDetailsPageScrollView()
	{
		// Returns null until the template has been applied or if no element has that name; it
		// throws if the element is not a ScrollView.
		return (ScrollView)GetTemplateChild("detailsPageScrollView");
	}
	#endregion

	#endregion
}

/// <summary>
/// Страница деталей.
/// </summary>
public partial class AppDetailsPage : AppDataPageBase
{
	public AppDetailsPage()
	{
		// If the key is absent, template stays null and ControlTemplate is then set to null.
		App.Current.Resources.TryGetValue("AppDetailsPageControlTemplate", out var template);
		ControlTemplate = (ControlTemplate)template;
	}
}
