/*
 * Declares typed setting lookup by Guid, with a cache bypass flag and bulk pre-caching.
 */
using System;
using System.Threading.Tasks;

namespace Bririvo.Services.Settings.Mobile.Abstractions;

public interface ISettingService
{
    Task<T?> GetSettingAsync<T>(Guid id, bool allowCache = true);

    Task EnsureSettingsCachedAsync(params Guid[] ids);
}
