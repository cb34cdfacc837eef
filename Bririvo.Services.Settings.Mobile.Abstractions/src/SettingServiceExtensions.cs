/*
 * Adds helpers over ISettingService that read a setting as a raw string and pass it to
 * SettingServiceExtensionsHelpers to build a PhoneNumberCollection or an int-keyed string map,
 * plus a lookup that falls back to a default.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Bririvo.Common;
using Bririvo.Services.Settings.Abstractions;

namespace Bririvo.Services.Settings.Mobile.Abstractions;

public static class SettingServiceExtensions
{
    public static async Task<PhoneNumberCollection> GetPhonesAsync(this ISettingService settings, Guid settingId)
    {
        return SettingServiceExtensionsHelpers.GetPhoneNumberCollection(
            await settings.GetSettingAsync<string>(settingId));
    }

    /// <summary>
    /// A setting the site may not hold: its value, or defaultValue when there is none.
    /// </summary>
    public static async Task<T> GetSettingAsync<T>(this ISettingService settings, Guid settingId, T defaultValue)
    {
        // Two reads happen: the string read only tests whether the value is null, and only if it
        // is not is the setting read again as T; for example, a null string with defaultValue 5
        // returns 5 without the second read.
        return await settings.GetSettingAsync<string>(settingId) is null
            ? defaultValue
            : (await settings.GetSettingAsync<T>(settingId))!;
    }

    public static async Task<Dictionary<int, string>> GetAppointmentServicesAsync(this ISettingService settings,
        Guid settingId)
    {
        return SettingServiceExtensionsHelpers.GetAppointmentServices(await settings.GetSettingAsync<string>(settingId));
    }
}
