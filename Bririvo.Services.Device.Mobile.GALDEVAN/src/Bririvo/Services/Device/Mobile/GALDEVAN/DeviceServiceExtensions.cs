/*
 * Reads a document link from a string setting and passes it to the device service to open.
 */
using Bririvo.Services.Settings.Mobile.Abstractions;
using Bririvo.Services.Device.Mobile.Abstractions;

namespace Bririvo.Services.Device.Mobile.GALDEVAN;

public static class DeviceServiceExtensions
{
    /// <summary>
    /// Открывает документ по ссылке в настройках
    /// </summary>
    public static async Task OpenDocumentAsync(this IDeviceService deviceService, Guid settingId,
        ISettingService settingService)
    {
        var url = await settingService.GetSettingAsync<string>(settingId, true)
            .ConfigureAwait(false);

        // The setting lookup resumes without the captured context, so this call may start off the
        // original thread; the URL is passed through as returned, without checks.
        await deviceService.OpenDocumentAsync(url);
    }
}
