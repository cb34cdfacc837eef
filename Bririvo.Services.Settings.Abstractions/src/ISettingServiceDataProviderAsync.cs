/*
 * Task-based twin of the synchronous settings reader, with lookups by target, by a list of ids, or
 * by one id.
 */
using Bririvo.Services.Settings.Abstractions.Model;

namespace Bririvo.Services.Settings.Abstractions;

public interface ISettingServiceDataProviderAsync
{
    Task<IQueryable<Setting>> GetSettingsByTargetAsync(string target);
    Task<IQueryable<Setting>> GetSettingsAsync(IEnumerable<Guid> settingIds);
    Task<Setting> GetSettingAsync(Guid settingId);
}
