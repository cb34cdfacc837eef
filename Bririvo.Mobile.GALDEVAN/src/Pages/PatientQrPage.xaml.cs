/*
 * Builds the model for a patient's QR entry-pass page, reading contract and image from real or
 * demo sources depending on the patient service's demo flag. It loads the current contract, sets
 * the page title, and then picks one warning: no pass code, unverified passport, or, once the QR
 * image loads, the entry time or skip-registration text. A missing contract or image makes it
 * return null.
 */
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Microsoft.Maui.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Patients.Abstractions;
using Bririvo.Services.Patients.Mobile.GALDEVAN;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[AuthorizePatient(AllowDemoMode = true)]
public partial class PatientQrPage : AppDetailsPage
{
	public PatientQrPage()
	{
		InitializeComponent();
	}

	protected override async Task<object> RetrieveDataAsync(bool refresh)
	{
		var data = new PatientQrPageModel
		{
			IsDemoMode = this.PatientService.GetIsDemoMode()
		};

		PatientContract? currentContract;

		// The title carries today's short date only for a real contract.
		if (!this.PatientService.GetIsDemoMode())
		{
			currentContract = await PatientService.GetCurrentContractAsync(refresh);
			if (currentContract is null)
				return null!;

			this.Title = $"Пропуск на {DateTime.Now:d}";
		}
		else
		{
			var res = await this.DataService.Patients.GetDemoPatientContract(refresh);
			currentContract = res?.Data;
			if (currentContract is null)
				return null!;

			this.Title = "Пропуск (демонстрационный режим)";
		}

		data.Contract = currentContract;

		// A missing pass code takes priority over an unverified passport, and the image is fetched
		// only when both checks pass.
		if (currentContract.QrPassCode is null)
		{
			data.WarningMessage = await SettingService.GetSettingAsync<string>(
				DataConstants.Settings.Patients_NoPassMessage, true);
		}
		else
		{
			if (!currentContract.IsPassportVerified)
			{
				data.WarningMessage = await SettingService.GetSettingAsync<string>(
					DataConstants.Settings.Patients_NotVerifiedPassMessage, true);
			}
			else
			{
				byte[]? imageBytes;

				if (!this.PatientService.GetIsDemoMode())
				{
					imageBytes = await this.DataService.Patients.GetPatientQrPassImage(currentContract.Id);
				}
				else
				{
					imageBytes = await this.DataService.Patients.GetDemoPatientQrPassImage();
				}

				if (imageBytes is null)
					return null!;

				// The factory opens a new stream over the same bytes on each call, so the image
				// can be loaded again.
				data.ImageSource = ImageSource.FromStream(() => new MemoryStream(imageBytes));
				data.ImageAvailable = true;

				// A recorded entry time takes priority over the skip-registration message.
				if (currentContract.QrPassEntered.HasValue)
				{
					data.WarningMessage = $"Вход осуществлен {currentContract.QrPassEntered:dd MMMM yyyy} в {currentContract.QrPassEntered.Value.ToShortTimeString()}";
				}
				else if (currentContract.IsSkipRegistration)
				{
					data.WarningMessage = await SettingService.GetSettingAsync<string>(
						DataConstants.Settings.Patients_SkipRegistrationMessage, true);
				}

				// The instruction text is fetched only when the QR image is shown.
				data.QrInstructionMessage = await SettingService.GetSettingAsync<string>(
					DataConstants.Settings.Patients_QrInstructionMessage, true);
			}
		}

		return data;
	}
}
