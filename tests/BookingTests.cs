using Bririvo.Host;

namespace Bririvo.Mobile.GALDEVAN.Tests;

/// <summary>Booking, payments and car passes as the seed patient sees them, through the host.</summary>
public class BookingTests(SignedInPatientApp app) : IClassFixture<SignedInPatientApp>
{
	[Theory]
	[InlineData("tap:Оплатить счёт", "К оплате", "2\u00a0200 ₽", "Счёт за обследование", "payer: Смирнова Е. В.", "[Оплатить картой]")]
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

	[Fact]
	public async Task ABookingSentWithoutTheAgreementIsStoppedWithAWarning()
	{
		var page = await app.OpenAsync("employeeDetails?EmployeeId=3", "tap:Записаться на приём", "tap:14:00", "tap:CheckBox [ ]", "tap:Отправить заявку");

		Assert.StartsWith("alert Внимание: ", Essentials.Requests[^1]);
		Assert.StartsWith("== Запись на приём", page);
	}
}

/// <summary>A booking with the memo unticked, in an app of its own: its send button does nothing.</summary>
public class BookingMemoTests(SignedInPatientApp app) : IClassFixture<SignedInPatientApp>
{
	[Fact]
	public async Task ABookingIsNotSentWhileTheMemoIsUnticked()
	{
		var refused = await Assert.ThrowsAsync<InvalidOperationException>(() => app.OpenAsync("employeeDetails?EmployeeId=3", "tap:Записаться на приём", "tap:14:00",
			"tap:CheckBox [ ]", "tap:CheckBox [ ]", "tap:CheckBox [x]", "tap:Отправить заявку"));

		Assert.Contains("can't be tapped", refused.Message);
		Assert.DoesNotContain("Сидоров О.П.", await app.OpenAsync("tap:Запись на приём"));
	}
}

/// <summary>Bookings and a car pass sent to the end; each shows in a later read of the patient's.</summary>
public class BookingSentTests(SignedInPatientApp app) : IClassFixture<SignedInPatientApp>
{
	[Fact]
	public async Task ADoctorBookedFromTheCartShowsInTheAppointments()
	{
		await app.OpenAsync("employeeDetails?EmployeeId=3", "tap:Записаться на приём", "tap:14:00", "tap:CheckBox [ ]", "tap:CheckBox [ ]", "tap:Отправить заявку");

		Assert.Contains("- завтра\n- [CircleXmarkIconGlyph]\n- 14:00\n- Сидоров О.П.", await app.OpenAsync("tap:Запись на приём"));
	}

	[Fact]
	public async Task AnOrderedCarPassGoesToItsBillAndShowsAmongThePasses()
	{
		var bill = await app.OpenAsync("passCarOrder", "set:carModel=Kia Rio", "set:carNumber=В456ОР99", "tap:CheckBox [ ]", "tap:Оформить пропуск");

		Assert.StartsWith("== Оплата счетов", bill);
		Assert.Contains("К оплате", bill);
		Assert.Contains("300 ₽", bill);
		Assert.Contains("Kia Rio В456ОР99\n[PenToSquareIconGlyph]\nОжидает оплаты", await app.OpenAsync("passCarOrder"));
	}
}

/// <summary>A check-up booked to the end, in an app of its own: its page leaves the cached appointment list as it was.</summary>
public class CheckUpBookingTests(SignedInPatientApp app) : IClassFixture<SignedInPatientApp>
{
	[Fact]
	public async Task ACheckUpBookedAtItsDoctorsSlotShowsInTheAppointments()
	{
		await app.OpenAsync("//checkUpList", "tap:Записаться", $"set:calendar={DateTime.Today.AddDays(2):yyyy-MM-dd}", "tap:11:00", "tap:CheckBox [ ]", "tap:CheckBox [ ]", "tap:Отправить заявку");

		Assert.Contains("- послезавтра\n- [CircleXmarkIconGlyph]\n- 11:00\n- Петрова А.И.", await app.OpenAsync("tap:Запись на приём"));
	}
}

/// <summary>The seed appointment cancelled, in an app of its own.</summary>
public class AppointmentCancelTests(SignedInPatientApp app) : IClassFixture<SignedInPatientApp>
{
	[Fact]
	public async Task ACancelledAppointmentLeavesTheList()
	{
		var page = await app.OpenAsync("tap:Запись на приём", "tap:CircleXmarkIconGlyph");

		Assert.StartsWith("confirm Вы уверены?", Essentials.Requests[^1]);
		Assert.Contains("Вы не записаны на консультации и исследования.", page);
	}
}

/// <summary>The deposit card chosen and its deposit paid, in an app of its own.</summary>
public class DepositTests(SignedInPatientApp app) : IClassFixture<SignedInPatientApp>
{
	[Fact]
	public async Task ADepositAmountOpensTheBankPageForThatAmount()
	{
		var page = await app.OpenAsync("tap:Сменить карту", "tap:ДС678", "tap:Пополнить депозит", "set:Сумма=1500", "set:ФИО плательщика=Смирнова Е. В.", "tap:Пополнить счёт картой");

		Assert.Contains("Сумма: 150000<", await new HttpClient().GetStringAsync(page.Split("web: ")[1].Trim()));
	}
}
