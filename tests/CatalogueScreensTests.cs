/*
 * Drives the whole app through AppHost, signed out, against a site API server started in-process,
 * and checks catalogue screens by their printed text and element tree. CatalogueApp is an xUnit
 * class fixture. InitializeAsync starts the server, points the app's data service at its address
 * through an environment variable, builds the host in a fresh temporary folder and waits for it to
 * settle. Every OpenAsync call runs the department-list route, then the given route, tap and set
 * steps in order, and returns the current page printed as text. The tests of one class share one
 * fixture, so one host.
 */
using Bririvo.Host;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Microsoft.AspNetCore.Builder;
using Bririvo.Site.Api.Abstractions.Data;
using Bririvo.Mobile.GALDEVAN.Controls;
using Plugin.Firebase.CloudMessaging;

namespace Bririvo.Mobile.GALDEVAN.Tests;

/// <summary>The app as the host starts it, against the site API stand-in, not signed in.</summary>
public sealed class CatalogueApp : IAsyncLifetime
{
	private WebApplication _site = null!;

	public AppHost Host { get; private set; } = null!;

	public async Task InitializeAsync()
	{
		(_site, var url) = await SiteApi.Server.StartAsync();
		// This is set before the host is built, so the app created by CreateMauiApp can see the
		// server's address. The double underscore is .NET's environment-variable form of a nested
		// configuration key.
		Environment.SetEnvironmentVariable("GALDEVAN_DataService__ApiBaseUrl", url);
		// A new temporary folder per fixture keeps each host's files apart from those of other
		// fixtures.
		Host = new AppHost(MauiProgram.CreateMauiApp, Path.Combine(Path.GetTempPath(), $"catalogue-screens-{Guid.NewGuid()}"));
		await Host.SettleAsync();
	}

	public async Task DisposeAsync()
	{
		Host.Stop();
		await _site.DisposeAsync();
	}

	public async Task<string> OpenAsync(params string[] steps)
	{
		// Prepending the absolute department-list route makes each call start from the same place,
		// whatever page an earlier test left. With no steps, the call prints that list.
		foreach (var step in steps.Prepend("//departmentList"))
			await Host.RunAsync(step);
		return Host.Print();
	}
}

public class CatalogueScreensTests(CatalogueApp app) : IClassFixture<CatalogueApp>
{
	[Theory]
	[InlineData("centerList", "- Центр сердца", "- Малоинвазивная хирургия")]
	[InlineData("opinionList", "Внимательный кардиолог", "Спасибо Петру Сергеевичу")]
	[InlineData("priceList", "- Кардиоверсия", "- 300 ₽")]
	[InlineData("diseaseListByDepartment?DepartmentId=1", "- Желчнокаменная болезнь", "- Паховая грыжа")]
	public async Task ListsShowTheServersItems(string route, params string[] lines)
	{
		var page = await app.OpenAsync(route);

		Assert.All(lines, line => Assert.Contains(line, page));
	}

	[Theory]
	[InlineData("diseaseDetails?DiseaseId=1", "Отделения", "Диагностикой и лечением занимаются ==\n- Хирургия\n- Хирургическое отделение", "Кардиологическое")]
	[InlineData("diagnosticDetails?DiagnosticId=1", "Прейскурант", "Прейскурант ==\n- УЗИ органов брюшной полости", "Кардиоверсия")]
	[InlineData("operationDetails?OperationId=1", "Оборудование", "Используемое оборудование и технологии ==\n- Ультразвуковой сканер", "Холтеровский")]
	[InlineData("therapyDetails?TherapyId=1", "Заболевания", "Лечение выполняется при заболеваниях ==\n- Фибрилляция предсердий", "грыжа")]
	[InlineData("equipmentDetails?EquipmentId=1", "Диагностика", "Исследования, выполняемые на этом оборудовании ==\n- УЗИ органов брюшной полости", "Холтеровское", "Используется в...")]
	[InlineData("articleDetails?ArticleId=1", "Авторы статьи", "Авторы статьи ==\n- Иванов Пётр Сергеевич", "Петрова")]
	[InlineData("videoDetails?VideoId=1", "Операции", "Это видео об операциях ==\n- Лапароскопическая холецистэктомия", "Герниопластика")]
	[InlineData("opinionDetails?OpinionId=1", "Отделения", "Этот отзыв об отделениях ==\n- Хирургическое отделение", "Кардиологическое", "Этот отзыв об...")]
	[InlineData("centerDetails?CenterKey=heart", "Отделения", "Отделения Центра ==\n- Кардиологическое отделение", "Хирургическое")]
	public async Task ADetailsPagesSheetOpensItsRelatedList(string route, string tile, string list, string other, string sheet = "Связанная информация")
	{
		// The sheet button is tapped first, then the tile. Most rows use the default sheet title;
		// the equipment and opinion rows pass their own.
		var page = await app.OpenAsync(route, "tap:" + sheet, "tap:" + tile);

		// The new page's title leads the print. The item named in other exists elsewhere in the
		// catalogue, so it must be filtered out of this related list.
		Assert.StartsWith("== " + list, page);
		Assert.DoesNotContain(other, page);
	}

	[Fact]
	public async Task ADiseasesSheetShowsOnlyTheTilesItsListsFill()
	{
		var page = await app.OpenAsync("diseaseDetails?DiseaseId=2", "tap:Связанная информация");

		// The sheet prints its close glyph and then only the tiles that have content. For disease
		// 2, those are departments and operations.
		Assert.Contains("[XmarkLargeIconGlyph]\nОтделения\nОперации\n", page);
		Assert.DoesNotContain("Отзывы", page);
	}

	[Fact]
	public async Task ADetailsPageTheSiteDoesNotKnowShowsNoSheetButton()
	{
		// Id 99 is not among the server's therapies.
		var page = await app.OpenAsync("therapyDetails?TherapyId=99");

		Assert.DoesNotContain("[Связанная информация]", page);
	}

	[Fact]
	public async Task ADoctorShowsHisNearestFreeTimeAndHisTileOpensItsList()
	{
		Assert.Contains("Ближайшая запись —\nпослезавтра в 09:00", await app.OpenAsync("employeeDetails?EmployeeId=1"));

		var page = await app.OpenAsync("employeeDetails?EmployeeId=1", "tap:Отзывы");

		Assert.StartsWith("== Отзывы об этом специалисте ==\n- Спасибо Петру Сергеевичу", page);
		Assert.DoesNotContain("Внимательный кардиолог", page);
	}

	[Fact]
	public async Task AGalleryShowsItsImages()
	{
		var page = await app.OpenAsync("imageGallery?GalleryId=a0000000-0000-0000-0000-000000000001");

		// Walk yields the page's element tree. Image URIs are compared by their last path segment
		// only.
		var images = PageDriver.Walk(app.Host.CurrentPage!).Select(o => o.Element).OfType<LazyLoadImage>();
		Assert.Equal(["i1.jpg", "i2.jpg"], images.Select(o => ((UriImageSource)o.Source).Uri.Segments[^1]));
		Assert.Contains("- Операционная\n- Палата", page);
	}

	[Fact]
	public async Task ContactsShowThePhoneGroupsAndDialTheirNumbers()
	{
		var page = await app.OpenAsync("//contacts", "tap:PhoneAltIconGlyph");

		Assert.Contains("- Колл-центр\n- +7 (495) 100-00-01\n- ежедневно 8:00-20:00", page);
		Assert.Contains("- Скорая медицинская помощь\n- +7 (495) 100-00-03\n- круглосуточно", page);
		// Tapping the first phone icon dials the first group's number with its spaces, brackets
		// and dashes stripped.
		Assert.Equal("dial +74951000001", Essentials.Requests[^1]);
	}

	[Theory]
	[InlineData("//about", "hospital.example/MobileApp/About")]
	[InlineData("paidServices", "hospital.example/MobileApp/Services/Paid")]
	[InlineData("articleDetails?ArticleId=1", "clinic.example/MobileApp/Articles/Text/1")]
	public async Task WebPagesOpenTheirAddressWithTheAppsParameters(string route, string url)
	{
		// Each web page prints a web: line, and its query must begin with the app's package
		// parameter.
		Assert.Contains($"\nweb: https://{url}?AppPackageName=", await app.OpenAsync(route));
	}

	[Fact]
	public async Task TheTestPageShowsThePushToken()
	{
		await app.OpenAsync("home", "tap:Получить токен");

		// Essentials.Requests holds the device requests the app made, newest last. The alert must
		// carry the same token that the messaging plugin returns.
		Assert.Equal("alert FCM token: " + await CrossFirebaseCloudMessaging.Current.GetTokenAsync(), Essentials.Requests[^1]);
	}

	[Fact]
	public async Task ADepartmentOpensFromTheListAndItsTileOpensItsPrices()
	{
		var page = await app.OpenAsync("tap:Кардиологическое отделение", "tap:Прейскурант");

		Assert.StartsWith("== Прейскурант", page);
		Assert.Contains("- Приём кардиолога первичный", page);
		Assert.DoesNotContain("Приём хирурга первичный", page);
	}

	[Fact]
	public async Task SearchTextFiltersTheList()
	{
		await app.OpenAsync("diseaseList");
		var list = (AppListPage)app.Host.CurrentPage!;

		// Setting SearchText on the page narrows DataItems before the next line runs. Only names
		// that contain the text remain.
		list.SearchText = "грыжа";

		Assert.Equal(["Паховая грыжа"], list.DataItems.Cast<Diseases.DiseaseItem>().Select(o => o.Name));
	}

	[Theory]
	[InlineData("imageGallery?GalleryId=1", "[Повторить]")]
	[InlineData("notificationList", "[Войти]")]
	public async Task PagesShowTheirFailedAndDeniedStates(string route, string line)
	{
		// The gallery id 1 gives a failed load with a retry button. Notifications need a signed-in
		// user, which this fixture lacks, so that page offers sign-in.
		var page = await app.OpenAsync(route);

		Assert.Contains(line, page);
	}
}
