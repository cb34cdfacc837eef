/*
 * Reads settings through the data service's Settings API and maps each returned SettingItem into
 * the Setting model of the settings abstractions. Each public async method makes one call, checks
 * the response and its Data for null, and passes the data to the private mappers. The single
 * lookup yields null when nothing comes back, while the list lookups yield an empty query instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Settings.Abstractions;
using Bririvo.Services.Settings.Abstractions.Model;
using static Bririvo.Site.Api.Abstractions.Data.Settings;

namespace Bririvo.Services.Settings.Mobile.GALDEVAN
{
    public class SettingServiceDataProvider : ISettingServiceDataProviderAsync
    {
        /// <summary>
        /// The injected data source is used by every lookup, and the provider keeps no other state.
        /// </summary>
        private readonly IDataService _dataService;

        public SettingServiceDataProvider(IDataService dataService)
        {
            _dataService = dataService;
        }

        public async Task<Setting?> GetSettingAsync(Guid settingId)
        {
            var result = await _dataService.Settings.GetSetting(settingId);
            // A null response and a response without Data are both treated as "not found".
            if (result?.Data == null)
                return null;

            return GetSetting(result.Data);
        }

        public async Task<IQueryable<Setting>> GetSettingsAsync(IEnumerable<Guid> settingIds)
        {
            var result = await _dataService.Settings.GetSettings(settingIds);
            if (result?.Data == null)
                return new List<Setting>().AsQueryable();

            return GetSettings(result.Data);
        }

        public async Task<IQueryable<Setting>> GetSettingsByTargetAsync(string target)
        {
            var result = await _dataService.Settings.GetSettingsByTarget(target);
            if (result?.Data == null)
                return new List<Setting>().AsQueryable();

            return GetSettings(result.Data);
        }

        #region Private methods

        private static Setting GetSetting(SettingItem setting)
        {
            return new Setting
            {
                Id = setting.Id,
                Type = setting.Type,

                Value = setting.Value,
                CacheDurationTicks = setting.CacheDurationTicks,
            };
        }

        /// <summary>
        /// Every item is copied into a List before it is wrapped, so the returned IQueryable runs
        /// in memory over that snapshot. An empty input gives an empty query.
        /// </summary>
        private static IQueryable<Setting> GetSettings<T>(T settings) where T : IEnumerable<SettingItem>
        {
            var result = new List<Setting>();
            foreach (var s in settings)
            {
                result.Add(GetSetting(s));
            }
            return result.AsQueryable();
        }

        #endregion Private methods
    }
}
