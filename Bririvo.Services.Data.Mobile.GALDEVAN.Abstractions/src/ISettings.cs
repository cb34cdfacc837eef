/*
 * Declares setting lookups by one Guid, by a sequence of Guids, or by a target string, each
 * returning MethodResult around the nested Result types of Settings, with no refresh flag.
 */
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Settings;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions
{
    public interface ISettings
    {
        Task<MethodResult<GetSetting.Result>> GetSetting(Guid settingId);
        Task<MethodResult<GetSettings.Result>> GetSettings(IEnumerable<Guid> settingIds);
        Task<MethodResult<GetSettingsByTarget.Result>> GetSettingsByTarget(string target);
    }
}
