/*
 * Shows a popup that asks for a secret code sent to a phone number or an email address, checks it
 * through the visitor service, and returns whether confirmation succeeded when it closes. Each
 * public constructor picks the channel, sets the title and starts InitAsync. InitAsync requests a
 * new code only when no active code exists, then either posts a warning or focuses the code entry.
 * After a successful phone confirmation, the popup can stay open to show a Telegram prompt instead
 * of closing.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Mail;
using Bririvo.Common;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Visitors.Mobile.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class ConfirmEntryPopup : CommunityToolkit.Maui.Views.Popup
{
	private const string SEND_CODE_ERROR = "Не удалось отправить сообщение с секретным кодом. Пожалуйста, проверьте подключение к интернету и попробуйте еще раз.";
	#region Properties

	public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(ConfirmEntryPopup), null, BindingMode.TwoWay);
	public string Title
	{
		get => (string)GetValue(TitleProperty);
		set => SetValue(TitleProperty, value);
	}

	public static readonly BindableProperty IsTelegramVisibleProperty = BindableProperty.Create(
		nameof(IsTelegramVisible),
		typeof(bool),
		typeof(ConfirmEntryPopup),
		false,
		BindingMode.TwoWay);
	public bool IsTelegramVisible
	{
		get => (bool)GetValue(IsTelegramVisibleProperty);
		set => SetValue(IsTelegramVisibleProperty, value);
	}

	public static readonly BindableProperty TelegramTextProperty = BindableProperty.Create(nameof(TelegramText), typeof(string), typeof(ConfirmEntryPopup), null, BindingMode.TwoWay);
	public string TelegramText
	{
		get => (string)GetValue(TelegramTextProperty);
		set => SetValue(TelegramTextProperty, value);
	}

	#endregion Properties

	/// <summary>
	/// Only one of these two is set, depending on the constructor used, and the null checks below
	/// choose the channel from it.
	/// </summary>
	private readonly PhoneNumber _phone;
	private readonly MailAddress _email;
	private readonly IVisitorService _visitorService;
	private readonly IDataService _dataService;
	/// <summary>
	/// Set only after a successful confirmation, and every Close call returns it, so closing from
	/// the Telegram prompt still reports success.
	/// </summary>
	private bool _isConfirmed = false;

	public ConfirmEntryPopup(PhoneNumber phone)
		: this()
	{
		_phone = phone;
		Title = $"Мы отправили Вам секретный код на номер {_phone.ToReadableString(false)}. Пожалуйста, введите полученный код:";
		InitAsync();
	}
	public ConfirmEntryPopup(MailAddress email)
		: this()
	{
		_email = email;
		Title = $"Мы отправили Вам секретный код на email {_email.Address}. Пожалуйста, введите полученный код:";
		InitAsync();
	}

	/// <summary>
	/// Both public constructors chain here first, so the services and the self-binding exist before
	/// Title is set.
	/// </summary>
	private ConfirmEntryPopup()
	{
		_visitorService = App.Current.Services.GetService<IVisitorService>();
		_dataService = App.Current.Services.GetService<IDataService>();
		
		InitializeComponent();
		BindingContext = this;

		TelegramText = "Теперь уведомления от больницы приходят в Telegram вместо СМС. Пожалуйста, подключите Telegram для Вашего номера.";
	}

	async Task InitAsync()
	{
		bool isError = false;
		if (_phone != null)
		{
			try
			{
				// Skips sending when an active code already exists, so reopening the popup does
				// not trigger a second message.
				if (!await _visitorService.GetIsActivePhoneCodeAvailableAsync(_phone))
				{
					await _visitorService.SendPhoneCodeAsync(_phone, null);
				}
			}
			catch
			{
				isError = true;
			}
		}
		else if (_email != null)
		{
			try
			{
				if (!await _visitorService.GetIsActiveEmailCodeAvailableAsync(_email))
				{
					await _visitorService.SendEmailCodeAsync(_email);
				}
			}
			catch
			{
				isError = true;
			}
		}

		if (isError)
		{
			// Any exception from either channel ends up here as one generic warning, and the entry
			// is not focused.
			WeakReferenceMessenger.Default.Send(new WarningMessage(new(SEND_CODE_ERROR)));
		}
		else
		{
			await Task.Delay(1000);	// Задержка для ожидания загрузки Popup
			MainThread.BeginInvokeOnMainThread(() =>
			{
				code.Focus();
			});
		}
	}

	protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
	{
		base.OnPropertyChanged(propertyName);
	}

	private async void ConfirmButtonClicked(object sender, EventArgs e)
	{
		int codeInt = int.Parse(code.Text);
		var result = (_phone != null) ?
			await _visitorService.ConfirmPhoneAsync(_phone, codeInt) :
			await _visitorService.ConfirmEmailAsync(_email, codeInt);
		// When confirmation fails, the toast text falls back from the error message to the info
		// message to a default, and the popup stays open for another try.
		if (!result.Data)
		{
			Toast.Make(
				result.UserErrorMessage ?? result.UserInfoMessage ?? "Введен неверный код подтверждения.",
				CommunityToolkit.Maui.Core.ToastDuration.Long,
				14).Show();
			return;
		}
		else
		{
			_isConfirmed = true;
		}

		// A null Telegram response gives a null Data, and null == false is false, so the popup
		// closes rather than showing the prompt.
		if (_phone != null &&
			await Launcher.CanOpenAsync("tg://") &&
			(await _dataService.Telegram.CheckTelegramByPhone(_phone))?.Data == false)
		{
			IsTelegramVisible = true;
		}
		else
		{
			Close(_isConfirmed);
		}
	}
	private async void TelegramButtonClicked(object sender, EventArgs e)
	{
		var telegram = await _dataService.Telegram.GetTelegramUrlByPhone(_phone);
		// Closes only if a URL came back and the launcher opened it; otherwise the prompt stays
		// visible.
		if (telegram?.Data?.Url != null && await Launcher.OpenAsync(telegram.Data.Url))
		{
			Close(_isConfirmed);
		}
	}
	private void CloseButtonClicked(object sender, EventArgs e)
	{
		Close(_isConfirmed);
	}
	private void CancelButtonClicked(object sender, EventArgs e)
	{
		Close(_isConfirmed);
	}
}
