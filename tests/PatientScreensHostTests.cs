/*
 * Runs the app through AppHost against a site API server started in-process, and signs in as the
 * server's seed patient once per fixture. It checks patient screens by printed text, by the data
 * items of list pages and by elements in the page tree. InitializeAsync performs the sign-in steps
 * only after the host settles. Each OpenAsync call starts from the patient tab, so an empty call
 * prints the patient page. Every class that takes SignedInPatientApp as a class fixture gets its
 * own host and sign-in, so state one class changes stays in that class.
 */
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
		// The login and password entries are filled by name and the sign-in button is tapped.
		// Later OpenAsync calls of this fixture run in that signed-in session.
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

		// These counts must match the seed patient's data: one car pass and one unpaid bill.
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
		// A single result gives a single group, titled with the year and then the month name in
		// the current culture.
		var groups = ((AppListPage)app.Host.CurrentPage!).DataItems!.Cast<TitleGroup>().ToList();
		Assert.Equal(date.ToString("yyyy") + " " + date.ToString("MMMM"), Assert.Single(groups).Title);

		// The detail page opens by tapping the result's short date.
		var page = await app.OpenAsync(route, "tap:" + date.ToShortDateString());

		Assert.All(details.Prepend("== " + title), line => Assert.Contains(line, page));
	}

	[Fact]
	public async Task ThePassIsTheServersQrPictureOfTheCardWithItsInstruction()
	{
		var page = await app.OpenAsync("tap:Показать пропуск");
		// The pass page holds exactly one Image, and its stream must equal, byte for byte, the PNG
		// the server makes for the pass code.
		var image = PageDriver.Walk(app.Host.CurrentPage!).Select(p => p.Element).OfType<Image>().Single();
		var bytes = new MemoryStream();
		await (await ((StreamImageSource)image.Source).Stream(default)).CopyToAsync(bytes);

		Assert.Equal(SiteApi.Store.QrPng("PASS-12345"), bytes.ToArray());
		Assert.Contains("Поднесите QR-код к считывателю турникета на входе в больницу.", page);
	}

	[Fact]
	public async Task EpicrisesAreListedAndTheirPdfIsHandedToShare()
	{
		var page = await app.OpenAsync("tap:Стационар", "tap:Выписка");

		Assert.All(["- Выписной эпикриз", "- Этапный эпикриз", "- Номер карты: A123-45"], line => Assert.Contains(line, page));
		Assert.StartsWith("share file ", Essentials.Requests[^1]);
		// The text after the 11-character "share file " prefix is the path of the saved PDF, whose
		// content must name the epicrisis id.
		Assert.Contains("Epicrise 57000000-0000-0000-0000-000000000001", File.ReadAllText(Essentials.Requests[^1][11..]));
	}

	[Fact]
	public async Task PrescriptionsGroupByTypeAndOpenTheirDetails()
	{
		// Prescriptions print under their type heading, followed by each item's name and marks.
		Assert.Contains("- Лечение\n- Приём кардиолога\n- Кардиоверсия\n- cito!", await app.OpenAsync("tap:Направления"));

		var page = await app.OpenAsync("tap:Направления", "tap:Кардиоверсия");

		Assert.All(["== Кардиоверсия", "Назначение не может быть выполнено.", "cito!", "Петрова Анна Игоревна"], line => Assert.Contains(line, page));
	}

	[Theory]
	[InlineData("tap:Движение средств", "- Всего пополнений на 4\u00a0000 ₽, списаний на 0 ₽", "- -2\u00a0500 ₽\n- 1\u00a0500 ₽\n- Код услуги: A01")]
	[InlineData("tap:Онлайн платежи", "- Оплачено\n- 4\u00a0000 ₽")]
	public async Task PaymentListsShowThePatientsOperations(string step, params string[] lines)
	{
		var page = await app.OpenAsync(step);

		Assert.All(lines, line => Assert.Contains(line, page));
	}
}

/// <summary>The second card chosen, in an app of its own: it stays the patient's current card.</summary>
public class CardSwitchTests(SignedInPatientApp app) : IClassFixture<SignedInPatientApp>
{
	[Fact]
	public async Task TheCardChosenInTheSheetShowsWithItsContract()
	{
		var page = await app.OpenAsync("tap:Сменить карту", "tap:ДС678");

		// The sheet is recorded as one request that lists its card option and cancel. Choosing the
		// card makes it current, and the patient page then shows its deposit contract.
		Assert.Equal("sheet Сменить карту: [ДС678-90 - Смирнова Е. В.] [Отменить]", Essentials.Requests[^1]);
		Assert.Contains("Карта ДС678-90\n[BellIconGlyph] •\n[Сменить карту]\nДепозитный договор", page);
	}
}
