using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Bririvo.Common;
using Bririvo.Services.Settings.Abstractions;

namespace Bririvo.Services.Settings.Mobile.Abstractions;

/// <summary>
/// Shortcuts that read a setting as text and hand the parsing to SettingServiceExtensionsHelpers,
/// so both extensions reach the cache the same way.
/// </summary>
public static class SettingServiceExtensions
{
    /// <summary>
    /// Reads with allowCache left at its default of true, so a cached value is used when there is
    /// one.
    /// </summary>
    public static async Task<PhoneNumberCollection> GetPhonesAsync(this ISettingService settings, Guid settingId)
    {
        return SettingServiceExtensionsHelpers.GetPhoneNumberCollection(
            await settings.GetSettingAsync<string>(settingId));
    }

    public static async Task<Dictionary<int, string>> GetAppointmentServicesAsync(this ISettingService settings,
        Guid settingId)
    {
        return SettingServiceExtensionsHelpers.GetAppointmentServices(await settings.GetSettingAsync<string>(settingId));
    }
}
