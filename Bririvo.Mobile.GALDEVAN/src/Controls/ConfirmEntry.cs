/*
 * Entry whose text is checked as a phone number or an email, depending on the bindable Type, and
 * which can run a confirmation step. Validate runs on load and on every text change and updates
 * IsValid, while TypeChanged switches the keyboard. ConfirmAsync parses the text again. It returns
 * early with a user error, or with Data true when the visitor already has that phone or email
 * confirmed. Otherwise it shows a ConfirmEntryPopup on the current Shell page and takes the
 * popup's boolean result.
 */
using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Views;
using Maui.BindableProperty.Generator.Core;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Mail;
using Bririvo.Common;
using Bririvo.Services.Visitors.Mobile.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class ConfirmEntry : Entry
{
	private bool _isValid = true;

	/// <summary>
	/// Задает тип проверки правильности заполнения информации.
	/// </summary>
	[AutoBindable(OnChanged = nameof(TypeChanged), DefaultValue = "ConfirmEntryType.None")]
	private ConfirmEntryType _type;
	private IVisitorService _visitorService;

	/// <summary>
	/// Признак правильности заполнения поля.
	/// </summary>
	public bool IsValid
	{
		get => _isValid;
		private set
		{
			// Skips the change notification when the value is unchanged.
			if(_isValid == value)
				return;

			_isValid = value;
			OnPropertyChanged(nameof(IsValid));
		}
	}

	public ConfirmEntry()
	{
		// Resolved once from the app's service provider; ConfirmAsync depends on it.
		_visitorService = App.Current.Services.GetService<IVisitorService>();

		Loaded += (sender, e) => Validate();
		TextChanged += (oldValue, newValue) => Validate();
	}

	public async Task<MethodResult<bool>> ConfirmAsync()
	{
		var result = new MethodResult<bool>();
		ConfirmEntryPopup popup = null;

		var v = await _visitorService.GetVisitorAsync();

		switch(Type)
		{
			case ConfirmEntryType.Phone:
				PhoneNumber.TryCreate(Text, out var phone);
				if(phone == null)
					result.UserErrorMessage = "Необходимо указать номер телефона.";
				else if(!phone.IsValid)
					result.UserErrorMessage = "Номер телефона имеет неверный формат.";
				else if(!phone.IsSmsAvailable)
					result.UserErrorMessage = "Отправка СМС с кодом подтверждения на данный номер не поддерживается. Отправка возможна только на федеральные номера мобильных операторов РФ.";

				// Any of the three phone errors returns here without showing a popup.
				if(result.UserErrorMessage != null)
					return result;

				// проверяем, сохранен ли номер и подтвержден

				if(await v.IsPhoneConfirmedAsync(phone))
				{
					result.Data = true;
					return result;
				}

				popup = new ConfirmEntryPopup(phone);
				break;
			case ConfirmEntryType.Email:
				MailAddress.TryCreate(Text, out var email);
				if(email == null)
				{
					result.UserErrorMessage = "Необходимо указать email.";
					return result;
				}

				// проверяем, сохранен ли email и подтвержден

				if(await v.IsEmailConfirmedAsync(email))
				{
					result.Data = true;
					return result;
				}

				popup = new ConfirmEntryPopup(email);
				break;
		}

		// With Type None no popup is created, so Data stays unset.
		if(popup != null)
		{
			var res = await Shell.Current.CurrentPage.ShowPopupAsync(popup);
			// A popup result that is not a bool leaves Data unset.
			if(res is bool r)
				result.Data = r;
		}

		return result;
	}

	private void Validate()
	{
		switch(Type)
		{
			case ConfirmEntryType.Phone:
				PhoneNumber.TryCreate(Text, out var phone);
				// Text that fails to parse gives a null phone and therefore IsValid false.
				IsValid = phone?.IsValid ?? false;
				break;
			case ConfirmEntryType.Email:
				MailAddress.TryCreate(Text, out var email);
				// An email counts as valid whenever MailAddress can parse it.
				IsValid = email != null;
				break;
			default:
				IsValid = true;
				break;
		}
	}

	/// <summary>
	/// Called when Type changes; picks the on-screen keyboard that matches the expected input.
	/// </summary>
	private void TypeChanged()
	{
		switch(Type)
		{
			case ConfirmEntryType.Phone:
				Keyboard = Keyboard.Telephone;
				break;
			case ConfirmEntryType.Email:
				Keyboard = Keyboard.Email;
				break;
			default:
				Keyboard = Keyboard.Default;
				break;
		}
	}
}
