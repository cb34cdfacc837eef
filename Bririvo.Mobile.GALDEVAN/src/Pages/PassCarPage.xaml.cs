/*
 * Builds the car-pass details page model and handles the page's navigation actions.
 * RetrieveDataAsync first learns whether the user is a patient, caches the needed settings in one
 * call, then reads the price, the welcome text and either the patient's contract summary or a
 * not-authorized text. NavigateAsync maps string parameters to sign-in, the order route or the
 * rules document. A sign-in event re-issues the "Order" action.
 */
using Bririvo.Common.Mobile.Abstractions.Routing;
using Bririvo.Common.Mobile.Messages.Users;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.Prices;
using Bririvo.Services.Device.Mobile.GALDEVAN;

namespace Bririvo.Mobile.GALDEVAN.Pages;

/// <summary />
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PassCarPage : AppDetailsPage
{
	/// <summary />
	public PassCarPage()
	{
		this.InitializeComponent();
	}

	/// <inheritdoc />
	protected override async Task<object?> RetrieveDataAsync(Boolean refresh)
	{
		PassCarPageModel model = new PassCarPageModel();

		model.IsPatient = await this.PatientService.GetIsPatientAsync();

		var codes = new List<Guid>
		{
			DataConstants.Settings.Passes_CarPassPriceCode,
			DataConstants.Settings.Passes_CarPassWelcomeText
		};

		// The not-authorized text is cached only for non-patients, since only the else branch
		// below reads it.
		if (!model.IsPatient)
			codes.Add(DataConstants.Settings.Passes_CarPassNotAuthorizedText);

		// Caches every needed code together before the individual GetSettingAsync reads below.
		await this.SettingService.EnsureSettingsCachedAsync(codes.ToArray());

		String code = await this.SettingService.GetSettingAsync<String>(DataConstants.Settings.Passes_CarPassPriceCode, true);
		// The price code comes from settings. If Data is null or empty, Price stays null.
		model.Price = (await this.DataService.Prices.GetPricesByCodes(new[] { code }, refresh)).Data?.FirstOrDefault();

		model.WelcomeText = await this.SettingService.GetSettingAsync<String>(DataConstants.Settings.Passes_CarPassWelcomeText, true);

		if (model.IsPatient)
		{
			var contract = await this.PatientService.GetCurrentContractAsync(false);
			model.AuthorizationText = $"Вы оформляете пропуск для пациента {contract.AnonymizedName} (карта {contract.Card})";
		}
		else
			model.AuthorizationText = await this.SettingService.GetSettingAsync<String>(DataConstants.Settings.Passes_CarPassNotAuthorizedText, true);

		return model;
	}

	/// <inheritdoc />
	protected override async Task NavigateAsync(Object? obj)
	{
		RouteData? route = null;

		// A non-string or unknown parameter matches no case, so route stays null and nothing
		// happens.
		switch (obj as String)
		{
			case "Patient":
				this.DisplaySignInForm(true, true, false);
				break;

			case "Order":
				route = new RouteData("passCarOrder");
				break;

			case "Rules":
				await this.DeviceService.OpenDocumentAsync(DataConstants.Settings.Documents_CarPassRulesUrl, this.SettingService);
				break;
		}

		// Only "Order" sets a route; the other cases act directly above.
		if (route != null)
			await Shell.Current.GoToAsync(route.Url, route.Parameters);
	}

	/// <inheritdoc />
	protected override async Task OnUserEventAsync(UserEventMessageType type)
	{
		// Any sign-in reported here continues through the same path as the "Order" parameter.
		if (type == UserEventMessageType.UserSignedIn)
			this.NavigateCommand?.Execute("Order");

		base.OnUserEventAsync(type);
	}
}
