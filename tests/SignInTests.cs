namespace Bririvo.Mobile.GALDEVAN.Tests;

/// <summary>Signing in and out on the patient page, through the host.</summary>
public class SignInTests(CatalogueApp app) : IClassFixture<CatalogueApp>
{
	[Fact]
	public async Task AWrongPasswordShowsTheErrorAndLeavesTheForm()
	{
		var page = await app.OpenAsync("//patient", "set:loginEntry=test.patient@mail.example", "set:passwordEntry=wrong", "tap:Войти");

		Assert.All(["Авторизация", "[Войти]", "Неверный логин или пароль."], line => Assert.Contains(line, page));
	}

	[Fact]
	public async Task SigningOutReturnsToTheForm()
	{
		var page = await app.OpenAsync("//patient", "set:loginEntry=test.patient@mail.example", "set:passwordEntry=Patient-2026", "tap:Войти", "tap:Выйти");

		Assert.StartsWith("== Личный кабинет ==\nАвторизация", page);
	}
}
