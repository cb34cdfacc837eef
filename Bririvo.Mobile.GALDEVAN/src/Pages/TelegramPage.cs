/*
 * Shows Telegram content fetched through the data service, and opens the Telegram contact link
 * when the "Telegram" command arrives. RetrieveDataAsync and NavigateAsync override base-page
 * hooks; any other command object is ignored. The link is read from settings on each navigation,
 * and a failed launch becomes a warning message instead of an exception.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using static Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.DataConstants;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class TelegramPage : AppDetailsPage
{
    public TelegramPage()
    {
        InitializeComponent();
    }

    protected override async Task<object?> RetrieveDataAsync(bool refresh)
    {
        // A null result yields null rather than throwing; refresh is passed through unchanged.
        var result = await DataService.Contents.GetContentDetails(Contents.Telegram_MainText, refresh);
        return result?.Data;
    }

    protected override async Task NavigateAsync(object? obj)
    {
        // Телеграм
        if (obj is string cmd && cmd == "Telegram")
        {
            // Read on every command, so a changed setting applies on the next tap.
            var url = await SettingService.GetSettingAsync<string>(Settings.Contacts_Telegram, true);
            try
            {
                await Microsoft.Maui.ApplicationModel.Launcher.OpenAsync(url);
            }
            catch
            {
                // Any launch exception is swallowed; recipients of this message decide how the
                // warning is shown.
                WeakReferenceMessenger.Default.Send(new WarningMessage(
                    new WarningMessageData(
                        "Не удалось открыть ссылку. Пожалуйста, убедитесь, что у Вас установлено приложение Telegram.")));
            }
        }
    }

}
