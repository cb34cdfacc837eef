using Bririvo.Host;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Microsoft.AspNetCore.Builder;
using Bririvo.Site.Api.Abstractions.Data;

namespace Bririvo.Mobile.GALDEVAN.Tests;

/// <summary>The app as the host starts it, against the site API stand-in, not signed in.</summary>
public sealed class CatalogueApp : IAsyncLifetime
{
	private WebApplication _site = null!;

	public AppHost Host { get; private set; } = null!;

	public async Task InitializeAsync()
	{
		(_site, var url) = await SiteApi.Server.StartAsync();
		Environment.SetEnvironmentVariable("GALDEVAN_DataService__ApiBaseUrl", url);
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

	[Fact]
	public async Task ADetailsPagesSheetOpensItsRelatedList()
	{
		var page = await app.OpenAsync("//diseaseList", "tap:Желчнокаменная болезнь", "tap:Связанная информация", "tap:Отделения");

		Assert.StartsWith("== Диагностикой и лечением занимаются", page);
		Assert.Contains("- Хирургическое отделение", page);
		Assert.DoesNotContain("Кардиологическое отделение", page);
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

		list.SearchText = "грыжа";

		Assert.Equal(["Паховая грыжа"], list.DataItems.Cast<Diseases.DiseaseItem>().Select(o => o.Name));
	}

	[Theory]
	[InlineData("imageGallery?GalleryId=1", "[Повторить]")]
	[InlineData("notificationList", "[Войти]")]
	public async Task PagesShowTheirFailedAndDeniedStates(string route, string line)
	{
		var page = await app.OpenAsync(route);

		Assert.Contains(line, page);
	}
}
