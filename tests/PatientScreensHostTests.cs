using Bririvo.Host;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.Model;
using Microsoft.AspNetCore.Builder;

namespace Bririvo.Mobile.GALDEVAN.Tests;

/// <summary>The app as the host starts it, against the site API stand-in, signed in as its seed patient.</summary>
public sealed class SignedInPatientApp : IAsyncLifetime
{
	private WebApplication _site = null!;

	public AppHost Host { get; private set; } = null!;

	public async Task InitializeAsync()
	{
		(_site, var url) = await SiteApi.Server.StartAsync();
		Environment.SetEnvironmentVariable("GALDEVAN_DataService__ApiBaseUrl", url);
		Host = new AppHost(MauiProgram.CreateMauiApp, Path.Combine(Path.GetTempPath(), $"patient-screens-{Guid.NewGuid()}"));
		await Host.SettleAsync();
		foreach (var step in new[] { "//patient", "set:loginEntry=test.patient@mail.example", "set:passwordEntry=Patient-2026", "tap:Войти" })
			await Host.RunAsync(step);
	}

	public async Task DisposeAsync()
	{
		Host.Stop();
		await _site.DisposeAsync();
	}

	public async Task<string> OpenAsync(params string[] steps)
	{
		foreach (var step in steps.Prepend("//patient"))
			await Host.RunAsync(step);
		return Host.Print();
	}
}

public class PatientScreensHostTests(SignedInPatientApp app) : IClassFixture<SignedInPatientApp>
{
	[Fact]
	public async Task PatientPageTellsTheCardPassesAndBills()
	{
		var page = await app.OpenAsync();

		Assert.All(["Карта A123-45", "У Вас имеется пропуск на ", "У Вас имеется 1 пропуск на въезд\n", "У Вас имеется 1 счёт на оплату"],
			line => Assert.Contains(line, page));
	}

	[Theory]
	[InlineData("patientLaboratoryList", -10, "Общий анализ крови", "Норма: 4-9", "11.2")]
	[InlineData("patientRayList", -9, "Рентгенография грудной клетки", "Без патологии.", "Рентген-аппарат")]
	[InlineData("patientHistologyList", -6, "Гистология биоптата", "Количество фрагментов: 2", "Без признаков малигнизации.")]
	public async Task ResultsGroupByMonthAndOpenTheirDetails(string route, int days, string title, params string[] details)
	{
		var date = DateTime.Today.AddDays(days);
		await app.OpenAsync(route);
		var groups = ((AppListPage)app.Host.CurrentPage!).DataItems!.Cast<TitleGroup>().ToList();
		Assert.Equal(date.ToString("yyyy") + " " + date.ToString("MMMM"), Assert.Single(groups).Title);

		var page = await app.OpenAsync(route, "tap:" + date.ToShortDateString());

		Assert.All(details.Prepend("== " + title), line => Assert.Contains(line, page));
	}
}
