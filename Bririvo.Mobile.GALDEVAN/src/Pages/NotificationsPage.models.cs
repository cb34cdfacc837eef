/*
 * Holds the notification page's texts, phone and Telegram availability; the toolkit's source
 * generator turns each private field into a public property that raises change notifications.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;


public partial class NotificationsPageModel : ObservableObject
{
    [ObservableProperty]
    private string _mainText;

    [ObservableProperty]
    private string _telegramText;

    [ObservableProperty]
    private string _emailText;

    [ObservableProperty]
    private string _pushText;

    [ObservableProperty]
    private string _phone;

    [ObservableProperty]
    private bool _isTelegramAvailable;
}
