/*
 * Groups of client-side data calls, nested in the partial DataService, for push devices and
 * messages, settings, Telegram lookups by phone and therapies. Each nested class keeps the
 * DataService it was built with and sends every call through its generic GetDataAsync. A method
 * copies its arguments into the matching ClientRequest, names the MethodResult type to return and
 * awaits the call. The classes share no state with each other beyond that DataService instance,
 * and no call depends on another having run first.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using static Bririvo.Site.Api.Abstractions.Data.Prices;
using static Bririvo.Site.Api.Abstractions.Data.Push;
using static Bririvo.Site.Api.Abstractions.Data.Settings;
using static Bririvo.Site.Api.Abstractions.Data.Telegram;
using static Bririvo.Site.Api.Abstractions.Data.Therapies;

namespace Bririvo.Services.Data.Mobile.GALDEVAN;

public partial class DataService : IDataService
{

    /// <summary>
    /// Push calls for registering devices, sending a test message and reading sending history, most
    /// of them keyed by an app name.
    /// </summary>
    public class PushImpl : IPush
    {
        /// <summary>
        /// Every push call goes through this instance; it is set only in the constructor, so a
        /// PushImpl is usable as soon as it is built.
        /// </summary>
        private DataService _dataService;

        public PushImpl(DataService dataService)
        {
            _dataService = dataService;
        }

        public async Task<MethodResult<bool>> AddTestPushMessageAsync(string appName)
        {
            // A test push has a side effect on the server. It is not cached, so a repeated tap
            // still reaches the server.
            return await _dataService
                .GetDataAsync<AddTestPushMessage.ClientRequest, MethodResult<bool>>(
                    new AddTestPushMessage.ClientRequest() { AppName = appName },
                    enableCookies: true
                )
                .ConfigureAwait(false);
        }

        /// <summary>
        /// All five values are copied into the request unchanged. Like the test push and
        /// deactivation calls, it sets enableCookies, unlike the settings, Telegram and therapy
        /// calls.
        /// </summary>
        public async Task<MethodResult<bool>> CreateOrUpdatePushDeviceAsync(
            Guid id,
            string name,
            string os,
            string appName,
            string token
        )
        {
            // ConfigureAwait(false) lets the continuation run without returning to the caller's
            // synchronization context; every method here follows the same pattern.
            return await _dataService
                .GetDataAsync<CreateOrUpdatePushDevice.ClientRequest, MethodResult<bool>>(
                    new CreateOrUpdatePushDevice.ClientRequest()
                    {
                        Id = id,
                        Name = name,
                        Os = os,
                        AppName = appName,
                        Token = token,
                    },
                    enableCookies: true
                )
                .ConfigureAwait(false);
        }

        public async Task<MethodResult<bool>> DeactivatePushDeviceAsync(Guid deviceId)
        {
            // Deactivation is not cached, so each call reaches the server.
            return await _dataService
                .GetDataAsync<DeactivatePushDevice.ClientRequest, MethodResult<bool>>(
                    new DeactivatePushDevice.ClientRequest() { DeviceId = deviceId },
                    enableCookies: true
                )
                .ConfigureAwait(false);
        }

        /// <summary>
        /// The four trailing arguments are positional: a ten-minute TimeSpan, true, the caller's
        /// refresh flag, and true again. Their meaning comes from GetDataAsync's parameter order,
        /// so reordering them changes the behaviour silently. Skip and take are copied into the
        /// request as given.
        /// </summary>
        public async Task<MethodResult<GetPushMessageSendings.Result>> GetPushMessageSendings(
            string appName,
            int skip,
            int take,
            bool refresh
        )
        {
            return await _dataService
                .GetDataAsync<GetPushMessageSendings.ClientRequest, MethodResult<GetPushMessageSendings.Result>>(
                    new GetPushMessageSendings.ClientRequest() { AppName = appName, Skip = skip, Take = take },
                    TimeSpan.FromMinutes(10.0),
                    true,
                    refresh,
                    true
                )
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Only the request is passed, so GetDataAsync's defaults apply here, unlike the push calls
        /// above that set enableCookies or pass extra options.
        /// </summary>
        public async Task<MethodResult<DateTime?>> GetLatestPushMessageSendingDate(string appName, string userId)
        {
            return await _dataService
                .GetDataAsync<GetLatestPushMessageSendingDate.ClientRequest, MethodResult<DateTime?>>(
                    new GetLatestPushMessageSendingDate.ClientRequest() { AppName = appName, UserId = userId }
                )
                .ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Settings reads in three forms: one setting by id, several by a sequence of ids, or all
    /// matching a target string.
    /// </summary>
    public class SettingsImpl : ISettings
    {
        /// <summary>
        /// Set only in the constructor and used by each of the three lookups.
        /// </summary>
        private DataService _dataService;

        public SettingsImpl(DataService dataService)
        {
            _dataService = dataService;
        }

        public async Task<MethodResult<GetSetting.Result>> GetSetting(Guid settingId)
        {
            return await _dataService
                .GetDataAsync<GetSetting.ClientRequest, MethodResult<GetSetting.Result>>(
                    new GetSetting.ClientRequest() { SettingId = settingId }
                )
                .ConfigureAwait(false);
        }

        /// <summary>
        /// The sequence is stored in the request as given and is not copied into a list here. A
        /// lazily built sequence is enumerated only when the request is later read.
        /// </summary>
        public async Task<MethodResult<GetSettings.Result>> GetSettings(IEnumerable<Guid> settingIds)
        {
            return await _dataService
                .GetDataAsync<GetSettings.ClientRequest, MethodResult<GetSettings.Result>>(
                    new GetSettings.ClientRequest() { SettingIds = settingIds }
                )
                .ConfigureAwait(false);
        }

        public async Task<MethodResult<GetSettingsByTarget.Result>> GetSettingsByTarget(string target)
        {
            return await _dataService
                .GetDataAsync<GetSettingsByTarget.ClientRequest, MethodResult<GetSettingsByTarget.Result>>(
                    new GetSettingsByTarget.ClientRequest() { Target = target }
                )
                .ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Telegram lookups. Both take a PhoneNumber and place it unchanged in their request.
    /// </summary>
    public class TelegramImpl : ITelegram
    {
        private DataService _dataService;

        public TelegramImpl(DataService dataService)
        {
            _dataService = dataService;
        }

        /// <summary>
        /// Returns a yes-or-no answer wrapped in MethodResult&lt;bool&gt;. GetTelegramUrlByPhone
        /// returns a Result object for the same phone instead.
        /// </summary>
        public async Task<MethodResult<bool>> CheckTelegramByPhone(PhoneNumber phone)
        {
            return await _dataService
                .GetDataAsync<CheckTelegramByPhone.ClientRequest, MethodResult<bool>>(
                    new CheckTelegramByPhone.ClientRequest() { Phone = phone }
                )
                .ConfigureAwait(false);
        }

        public async Task<MethodResult<GetTelegramUrlByPhone.Result>> GetTelegramUrlByPhone(PhoneNumber phone)
        {
            return await _dataService
                .GetDataAsync<GetTelegramUrlByPhone.ClientRequest, MethodResult<GetTelegramUrlByPhone.Result>>(
                    new GetTelegramUrlByPhone.ClientRequest() { Phone = phone }
                )
                .ConfigureAwait(false);
        }
    }

    public partial class TherapiesImpl : ITherapies
    {
        private DataService _dataService;

        public TherapiesImpl(DataService dataService)
        {
            _dataService = dataService;
        }

        public async Task<MethodResult<GetTherapies.Result>> GetTherapies(bool refresh)
        {
            // No lifetime is given, so the list is fetched uncached on each call.
            return await _dataService
                .GetDataAsync<GetTherapies.ClientRequest, MethodResult<GetTherapies.Result>>(
                    new GetTherapies.ClientRequest()
                )
                .ConfigureAwait(false);
        }

        /// <summary>
        /// The request carries only the therapy id. Like GetTherapies, this call relies on
        /// GetDataAsync's default options.
        /// </summary>
        public async Task<MethodResult<GetTherapyDetails.Result>> GetTherapyDetails(int therapyId, bool refresh)
        {
            return await _dataService
                .GetDataAsync<GetTherapyDetails.ClientRequest, MethodResult<GetTherapyDetails.Result>>(
                    new GetTherapyDetails.ClientRequest() { TherapyId = therapyId }
                )
                .ConfigureAwait(false);
        }
    }
}
