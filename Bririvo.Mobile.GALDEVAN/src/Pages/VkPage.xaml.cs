/*
 * Shows a content text loaded by a fixed key. When navigation receives the string "Vk", it reads a
 * link from settings and opens it with the system launcher.
 */
using CommunityToolkit.Mvvm.Messaging;
using Bririvo.Common.Mobile.Abstractions.Routing;
using Bririvo.Common.Mobile.Messages;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class VkPage : Pages.Base.AppDetailsPage
{
    // СПЕЦКОНСТРУКТОРЫ
    #region .ctor

    public VkPage()
    {
        InitializeComponent();
    }

    #endregion

    // ПЕРЕОПРЕДЕЛЕННЫЕ МЕТОДЫ
    #region Переопределенные методы

    protected override async Task<object> RetrieveDataAsync(bool refresh)
    {

        // The refresh flag is passed through; a null response gives null data.
        return (await DataService.Contents
            .GetContentDetails(Services.Data.Mobile.GALDEVAN.Abstractions.DataConstants.Contents.Vk_MainText, refresh))?.Data;
    }

    protected override async Task NavigateAsync(object obj)
    {
        RouteData route = null;

        // The "as" cast gives null for anything that is not a string, so only the exact string
        // "Vk" opens the link.
        if (obj as string == "Vk")
        {
            // Вконтакте
            var url = await SettingService.GetSettingAsync<string>(global::Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.DataConstants.Settings.Contacts_Vk, true);
            try
            {
                // The url comes from settings and is not checked before this call.
                await Microsoft.Maui.ApplicationModel.Launcher.OpenAsync(url);
            }
            catch
            {
                // Any exception from the launcher is swallowed here. It becomes a warning message
                // that carries the url, so the user can still open the link by hand in a browser.
                WeakReferenceMessenger.Default.Send(new WarningMessage(new WarningMessageData($"Не удалось открыть ссылку. Попробуйте самостоятельно открыть ее в браузере - {url}")));
            }
        }

        if (route != null)
        {
            await Microsoft.Maui.Controls.Shell.Current.GoToAsync(route.Url, route.Parameters);
        }
    }

    #endregion
}
