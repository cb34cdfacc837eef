/*
 * Declares the push calls, most scoped by an application name string: register or update a device
 * token, deactivate a device by Guid, add a test message, page sent messages, and read a user's
 * latest sending date.
 */
using Bririvo.Common;
using static Bririvo.Site.Api.Abstractions.Data.Push;

namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions
{
    public interface IPush
    {
        Task<MethodResult<bool>> AddTestPushMessageAsync(string appName);
        Task<MethodResult<bool>> CreateOrUpdatePushDeviceAsync(Guid id, string name, string os, string appName, string token);
        Task<MethodResult<bool>> DeactivatePushDeviceAsync(Guid deviceId);
        Task<MethodResult<GetPushMessageSendings.Result>> GetPushMessageSendings(string appName, int skip, int take, bool refresh);
        /// <summary>
        /// The nullable DateTime lets the result carry no date at all.
        /// </summary>
        Task<MethodResult<DateTime?>> GetLatestPushMessageSendingDate(string appName, string userId);
    }
}
