/*
 * Uses CatalogueApp and SignedInPatientApp as class fixtures, and checks screens both by their
 * printed text and by elements found in the page tree. Each class gets its own fixture, so its
 * host state is not shared with the other test files.
 */
using Bririvo.Host;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Device.Mobile.Abstractions;
using Bririvo.Services.Users.Mobile.Abstractions;
using Microsoft.Extensions.DependencyInjection;

namespace Bririvo.Mobile.GALDEVAN.Tests;

/// <summary>Catalogue screens: a check-up's booking rule and the tour's web address.</summary>
public class FaultsCatalogueTests(CatalogueApp app) : IClassFixture<CatalogueApp>
{
	[Fact]
	public async Task ACheckUpWithoutASpecializationOrBookingIsNotOfferedForBooking()
	{
		var page = await app.OpenAsync("//checkUpList");

		// Slicing from the basic check-up's name keeps the checks to that item and to whatever
		// prints after it.
		var basic = page[page.IndexOf("«Базовый»")..];
		Assert.Contains("Запись временно недоступна", basic);
		Assert.DoesNotContain("[Записаться]", basic);
	}

	[Fact]
	public async Task TheTourSceneAndTheAppsParametersShareOneQuery()
	{
		await app.OpenAsync("tour?Key=lobby");

		var web = PageDriver.Walk(app.Host.CurrentPage!).Select(o => o.Element).OfType<WebView>().Single();
		// startScene and AppPackageName must share one query, joined by & rather than a second ?.
		Assert.StartsWith("https://hospital.example/Tour?startScene=lobby&AppPackageName=", ((UrlWebViewSource)web.Source).Url);
	}
}

/// <summary>Patient screens: a lab result's share button and the notifications' last-viewed stamp.</summary>
public class FaultsPatientTests(SignedInPatientApp app) : IClassFixture<SignedInPatientApp>
{
	[Fact]
	public async Task ALaboratoryResultOffersItsPdfToShare()
	{
		// A result is tapped by its date in the current culture's short format; this lab result is
		// ten days old.
		var page = await app.OpenAsync("patientLaboratoryList", "tap:" + DateTime.Today.AddDays(-10).ToShortDateString());

		Assert.Contains("[Отправить]", page);
	}

	[Fact]
	public async Task TheSecondPageOfNotificationsLeavesThemAllRead()
	{
		var services = App.Current.Services;
		var appName = services.GetService<IDeviceService>()!.PushAppName;
		// Fifty test pushes are added so the notification list has a second page to load.
		for (var i = 0; i < 50; i++)
			await services.GetService<IDataService>()!.Push.AddTestPushMessageAsync(appName);
		await app.OpenAsync("notificationList");

		((AppListPage)app.Host.CurrentPage!).LoadMoreCommand.Execute(null);
		// Execute returns before the load has finished, so the host is settled before asking
		// whether any push is still unviewed.
		await app.Host.SettleAsync();

		Assert.False(await services.GetService<IUserService>()!.GetUnviewedPushExistsAsync(appName));
	}
}
