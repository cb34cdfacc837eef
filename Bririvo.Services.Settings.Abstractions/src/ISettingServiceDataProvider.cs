/*
 * Contract for reading settings synchronously: all settings for a target, settings for a set of
 * ids, or one by id.
 */
using Bririvo.Services.Settings.Abstractions.Model;

namespace Bririvo.Services.Settings.Abstractions;

public interface ISettingServiceDataProvider
{
    IQueryable<Setting> GetSettingsByTarget(string target);
    IQueryable<Setting> GetSettings(IEnumerable<Guid> settingIds);
    Setting GetSetting(Guid settingId);
}
