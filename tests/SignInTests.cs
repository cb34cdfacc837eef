/*
 * Drives the app through its host with text steps: set: fills a field, tap: presses a button and
 * scan: feeds a scanned code. The tests then assert on the printed page or on what was written to
 * the console meanwhile. The reset and phone tests first send a wrong code, then read the real
 * code from the captured output and send that, so no code has to be known ahead. Each class shares
 * one fixture app across its tests, so state left by one test, such as a changed password, carries
 * into the next.
 */
using System.Text;
using System.Text.RegularExpressions;
using Bririvo.Host;
using Newtonsoft.Json.Linq;

namespace Bririvo.Mobile.GALDEVAN.Tests;

/// <summary>Signing in and out on the patient page, through the host.</summary>
public class SignInTests(CatalogueApp app) : IClassFixture<CatalogueApp>
{
	[Fact]
	public async Task AWrongPasswordShowsTheErrorAndLeavesTheForm()
	{
		var page = await app.OpenAsync("//patient", "set:loginEntry=test.patient@mail.example", "set:passwordEntry=wrong", "tap:Войти");

		// The printed page shows buttons in brackets, so this checks that the form heading, its
		// button and the error line are all present.
		Assert.All(["Авторизация", "[Войти]", "Неверный логин или пароль."], line => Assert.Contains(line, page));
	}

	[Fact]
	public async Task SigningOutReturnsToTheForm()
	{
		var page = await app.OpenAsync("//patient", "set:loginEntry=test.patient@mail.example", "set:passwordEntry=Patient-2026", "tap:Войти", "tap:Выйти");

		// After sign-out, the form heading comes directly under the page title.
		Assert.StartsWith("== Личный кабинет ==\nАвторизация", page);
	}
}

/// <summary>Steps run on from the page on show, with the page then and what the app and the site API printed meanwhile (a code sent, a toast).</summary>
static class Steps
{
	public static async Task<(string Page, string Printed)> RunAsync(AppHost host, params string[] steps)
	{
		// Console output is redirected only for these steps and is restored in finally, even if a
		// step throws, so later tests print normally again.
		var (console, printed) = (Console.Out, new StringWriter());
		Console.SetOut(printed);
		try
		{
			foreach (var step in steps)
				await host.RunAsync(step);
			return (host.Print(), printed.ToString());
		}
		finally { Console.SetOut(console); }
	}

	/// <summary>
	/// Takes the digits after the first "code for &lt;target&gt;: " in the captured output; for
	/// example, "code for x: 4821" gives 4821.
	/// </summary>
	public static string Code(string printed) => Regex.Match(printed, @"code for \S+: (\d+)").Groups[1].Value;
}

/// <summary>A password reset by the e-mail's code; it changes the password, so it has its own app.</summary>
public class ResetPasswordTests(CatalogueApp app) : IClassFixture<CatalogueApp>
{
	[Fact]
	public async Task AWrongCodeIsRefusedAndTheRightOneSetsThePasswordThatSignsIn()
	{
		// Opens the reset form from the patient page, and the steps that follow run on that form
		// without a route.
		await app.OpenAsync("//patient", "tap:Забыли пароль?");
		var (_, printed) = await Steps.RunAsync(app.Host, "set:или адрес Email=test.patient@mail.example", "set:Новый пароль=Newpass-1",
			"tap:Сменить пароль и войти", "set:code=0000", "tap:Подтвердить");
		// The toast shows 0000 is refused, and the real code was printed into the same output, so
		// the next step reads it from there.
		Assert.Contains("Toast: Введен неверный код подтверждения.", printed);

		var (page, _) = await Steps.RunAsync(app.Host, "set:code=" + Steps.Code(printed), "tap:Подтвердить", "tap:Выйти",
			"set:loginEntry=test.patient@mail.example", "set:passwordEntry=Newpass-1", "tap:Войти");

		// Signing in with the new password lands on the signed-in view, with the login and card
		// lines under the title.
		Assert.StartsWith("== Личный кабинет ==\ntest.patient@mail.example\nКарта A123-45", page);
	}
}

/// <summary>The signed-in user's QR sign-in of a desktop and notifications.</summary>
public class UserTests(SignedInPatientApp app) : IClassFixture<SignedInPatientApp>
{
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public async Task AScannedDesktopTokenSignsThatDesktopIn(bool known)
	{
		// Plays the desktop side by calling the site API directly, at the base URL from an
		// environment variable and with the secret header.
		using var desktop = new HttpClient { BaseAddress = new(Environment.GetEnvironmentVariable("GALDEVAN_DataService__ApiBaseUrl")!) };
		desktop.DefaultRequestHeaders.Add("X-Api-Secret", "local-site-api-secret");
		// Each call posts with no body and returns the data member of the JSON reply.
		async Task<JToken> Post(string path) => JObject.Parse(await (await desktop.PostAsync(path, null)).Content.ReadAsStringAsync())["data"]!;
		// The QR image bytes are decoded as UTF-8 text and used as the token, so the scan step
		// receives text rather than an image.
		var token = Encoding.UTF8.GetString((await Post("/Users/GetSignInDesktopTokenQr"))["ImageData"]!.ToObject<byte[]>()!);
		// Counts the requests made so far, so the check below sees only those made by this case.
		var asked = Essentials.Requests.Count;

		await app.OpenAsync("tap:Вход на сайт по QR-коду", "scan:bririvo://desktop_token=" + (known ? token : "unknown"));

		// The desktop ends up signed in only when the issued token was scanned; an unknown token
		// leaves it signed out and raises exactly one alert.
		Assert.Equal(known, (bool)await Post("/Users/CheckSignInDesktopUser"));
		Assert.Equal(known ? [] : ["alert Внимание: QR-код устарел."], Essentials.Requests[asked..]);
	}

	[Fact]
	public async Task NotificationsListTheMessagesAndAPhoneIsConfirmedByItsCode()
	{
		Assert.Contains("- Результаты готовы\n- Готов общий анализ крови.", await app.OpenAsync("notificationList"));
		await app.OpenAsync("notifications");
		var (_, printed) = await Steps.RunAsync(app.Host, "set:Телефон (для СМС с кодом)=+79161112233", "tap:Подтвердить номер", "set:code=0000", "tap:Подтвердить");
		Assert.Contains("Toast: Введен неверный код подтверждения.", printed);

		var (page, _) = await Steps.RunAsync(app.Host, "set:code=" + Steps.Code(printed), "tap:Подтвердить", "tap:Позже");

		// Once the code is accepted and the follow-up is put off, the page offers the confirmed
		// number, formatted with brackets and dashes.
		Assert.Contains("У Вас имеется подтвержденный телефонный номер, который можно подключить к Telegram\n[+7 (916) 111-22-33]", page);
	}
}
