/*
 * Lets a patient top up their contract deposit. RetrievePaymentDataAsync loads the current
 * contract, from the patient service or from demo data, and decides whether payment is allowed.
 * CreateOrderAsync turns the entered amount into hundredths and requests a deposit order for that
 * contract.
 */
using CommunityToolkit.Maui.Behaviors;
using Maui.BindableProperty.Generator.Core;
using System.Net.Mail;
using Bririvo.Common;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Acquiring.Abstractions;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[AuthorizePatient(AllowDemoMode = true)]
public partial class PatientPayDepositPage : AppPayPageBase
{
	[AutoBindable]
	private string _amountText;

	public PatientPayDepositPage()
	{
		InitializeComponent();
	}

	protected override async Task<AppPayPageBasePaymentData?> RetrievePaymentDataAsync(bool refresh)
	{
		AppPayPageBasePaymentData pageData = new AppPayPageBasePaymentData();
		PatientContract data;

		if(!PatientService.GetIsDemoMode())
		{
			data = await PatientService.GetCurrentContractAsync(refresh);
			if(data == null) return null;

			// A contract without deposit support returns only a warning, so IsPayAllowed stays at
			// its default.
			if(!data.IsDeposit)
			{
				pageData.WarningMassage = $"Пополнение депозита для Вашего договора {data.Card} ({data.TypeTitle}) недоступно.";
				return pageData;
			}
		}
		else
		{
			// Demo mode skips the deposit check.
			data = (await DataService.Patients.GetDemoPatientContract(refresh))?.Data;
			if(data == null) return null;
			
			Title = "Пополнение депозита (демонстрационный режим)";
		}

		pageData.Data = data;
		pageData.IsPayAllowed = true;

		return pageData;
	}

	protected override async Task<MethodResult<Services.Acquiring.Abstractions.OrderCreateResult>> CreateOrderAsync(string payer, MailAddress email)
	{
		// AmountText must be a whole number, or int.Parse throws; for example, "250" becomes
		// 25000.
		long amount = Convert.ToInt64((int.Parse(AmountText)) * 100);
		return await AcquiringService.CreateDepositOrderAsync(amount, payer, email, ((PatientContract)Data).Id);
	}
}
