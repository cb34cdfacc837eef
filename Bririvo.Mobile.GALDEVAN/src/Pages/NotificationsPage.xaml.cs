/*
 * Lets the user link Telegram notifications to a phone number and loads the texts and phone state
 * that the page shows. ConfirmAsync uses the typed PhoneString and requires the phone to be
 * confirmed first, while BindAsync takes a phone argument and skips that check. Both go through
 * ConfirmAndBindAsync, which either opens a Telegram URL fetched by phone or shows a confirmation
 * popup. RetrieveDataAsync builds a NotificationsPageModel from four content texts and the known
 * confirmed phone. PhoneString and PhoneError are bound state that the binding method clears or
 * sets as each attempt ends.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Maui.BindableProperty.Generator.Core;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;


public partial class NotificationsPage : AppDetailsPage
{
    #region Bindable Properties

    /// <summary>
    /// The generator turns this field into the bindable PhoneString property, which holds the phone
    /// typed by the user.
    /// </summary>
    [AutoBindable(
        DefaultBindingMode = nameof(BindingMode.OneWay)
        )]
    private string? _phoneString;

    /// <summary>
    /// Becomes PhoneError and holds the message from the last failed attempt to open a link, or
    /// null.
    /// </summary>
    [AutoBindable(
        DefaultBindingMode = nameof(BindingMode.OneWay)
        )]
    private string? _phoneError;

    #endregion


    #region Constructors

    public NotificationsPage()
    {
        InitializeComponent();
    }

    #endregion


    #region Methods


    /// <summary>
    /// With no phone entered it does nothing, so a null number is never parsed.
    /// </summary>
    [RelayCommand]
    public async Task ConfirmAsync()
    {
        if (PhoneString is null)
        {
            return;
        }

        await ConfirmAndBindAsync(PhoneString, true);
    }

    [RelayCommand]
    public async Task BindAsync(string phone)
    {
        await ConfirmAndBindAsync(phone, false);
    }

    /// <summary>
    /// Steps differ by flag: with isConfirmationRequired false the link is fetched at once,
    /// otherwise only if the visitor has already confirmed this phone.
    /// </summary>
    private async Task ConfirmAndBindAsync(string phone, bool isConfirmationRequired)
    {
        // Clears the error first so a message from an earlier attempt does not stay shown.
        PhoneError = null;

        var phoneNumber = new Common.PhoneNumber(phone);
        var visitor = await VisitorService.GetVisitorAsync();
        
        if (!isConfirmationRequired || await visitor.IsPhoneConfirmedAsync(phoneNumber))
        {
            var getTelegramUrlResult = await DataService.Telegram.GetTelegramUrlByPhone(phoneNumber);

            if (getTelegramUrlResult?.Data?.Url is not null)
            {
                try
                {
                    // A true result clears the input; a false result keeps the phone and shows an
                    // error under it.
                    if (await Launcher.OpenAsync(getTelegramUrlResult.Data.Url))
                    {
                        PhoneString = null;
                    }
                    else
                    {
                        PhoneError = "Не удалось создать ссылку для подключения к Telegram. Пожалуйста, попробуйте ещё раз.";
                    }
                }
                catch (Exception)
                {
                    // An exception while opening is reported as a messenger warning instead of
                    // through PhoneError.
                    WeakReferenceMessenger.Default.Send(new Common.Mobile.Messages.WarningMessage(
                        new("Не удалось открыть ссылку. Пожалуйста, убедитесь, что у Вас установлено приложение Telegram.")
                    ));
                }
            }
        }
        else
        {
            // An unconfirmed phone is passed to the popup for confirmation instead of fetching a
            // link.
            var popup = new ConfirmEntryPopup(phoneNumber)
            {
                TelegramText = $"Подключите уведомления через Telegram для Вашего номера {phoneNumber.ToReadableString()}.",
            };
            // Calls RefreshAsync each time the popup closes, whatever its result.
            popup.Closed += async (s, e) => await RefreshAsync();

            var popupResult = await Shell.Current.CurrentPage.ShowPopupAsync(popup);

            // Any bool result, true or false, clears the input, while a null or non-bool result
            // keeps it.
            if (popupResult is bool b)
            {
                PhoneString = null;
            }
        }
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        var visitor = await VisitorService.GetVisitorAsync();

        // The visitor's last confirmed phone wins, and the signed-in user's phone is used only
        // when that is null.
        var phone = visitor.LastConfirmedPhone ?? (UserService.IsUserAuthenticated ? UserService.User.ConfirmedPhone : null);
        var isTelegramAvailable = false;

        if (phone is not null)
        {
            var checkByPhoneResult = await DataService.Telegram.CheckTelegramByPhone(phone);
            // A missing result or missing data counts as Telegram not available.
            isTelegramAvailable = checkByPhoneResult?.Data ?? false;
        }

        return new NotificationsPageModel()
        {
            MainText = (await DataService.Contents.GetContentDetails(
                Services.Data.Mobile.GALDEVAN.Abstractions.DataConstants.Contents.Notifications_MainText, refresh))?.Data?.Text,
            TelegramText = (await DataService.Contents.GetContentDetails(
                Services.Data.Mobile.GALDEVAN.Abstractions.DataConstants.Contents.Notifications_TelegramText, refresh))?.Data?.Text,
            EmailText = (await DataService.Contents.GetContentDetails(
                Services.Data.Mobile.GALDEVAN.Abstractions.DataConstants.Contents.Notifications_EmailText, refresh))?.Data?.Text,
            PushText = (await DataService.Contents.GetContentDetails(
                Services.Data.Mobile.GALDEVAN.Abstractions.DataConstants.Contents.Notifications_PushText, refresh))?.Data?.Text,
            Phone = phone?.ToReadableString(),
            IsTelegramAvailable = isTelegramAvailable,
        };
    }

    #endregion

}
