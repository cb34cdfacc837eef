namespace Bririvo.Mobile.GALDEVAN.Tests;

/// <summary>Booking, payments and car passes as the seed patient sees them, through the host.</summary>
public class BookingTests(SignedInPatientApp app) : IClassFixture<SignedInPatientApp>
{
	[Theory]
	[InlineData("tap:Оплатить счёт", "К оплате", "22 ₽", "Счёт за обследование", "payer: Смирнова Е. В.", "[Оплатить картой]")]
	[InlineData("tap:Пополнить депозит", "Пополнение депозита для Вашего договора A123-45 (Кассовый договор) недоступно.")]
	[InlineData("passCarOrder", "8 (900) 123-45-67", "Lada Vesta А123ВС77", "Оплачен")]
	public async Task PaymentAndPassPagesShowThePatientsBillsContractAndPasses(string step, params string[] lines)
	{
		var page = await app.OpenAsync(step);

		Assert.All(lines, line => Assert.Contains(line, page));
	}

	[Fact]
	public async Task ABillLeftUnpaidAtTheBankIsReportedOnReturn()
	{
		var page = await app.OpenAsync("tap:Оплатить счёт", "tap:Оплатить картой", "..");

		Assert.Contains("Платеж не был выполнен", page);
	}

	[Fact]
	public async Task ADoctorTakenIntoTheCartShowsWithTheSlotsOfTheFirstFreeDay()
	{
		var page = await app.OpenAsync("employeeDetails?EmployeeId=3", "tap:Записаться на приём");

		Assert.All(["== Запись на приём", "Сидоров Олег Павлович", "[14:00]", "Вы будете записаны как пациент:", "Смирнова Е. В."],
			line => Assert.Contains(line, page));
	}
}
