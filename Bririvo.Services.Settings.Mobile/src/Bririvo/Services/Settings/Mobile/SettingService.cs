/*
 * Returns settings by Guid, converted to the requested type, from a local SQLite cache or from the
 * injected provider. A cached row is used while it is unexpired; otherwise the provider is asked.
 * Provider results that carry a cache duration are stored with expiry set to now plus that
 * duration, and results without one are returned but never cached. The constructor creates the
 * cache table synchronously, then starts an unawaited background task that may preload settings
 * for the configured target and for the listed ids. Each operation opens its own async connection
 * on the configured database path.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using SQLite;
using Bririvo.Common.Extensions;
using Bririvo.Services.Settings.Abstractions;
using Bririvo.Services.Settings.Abstractions.Model;
using Bririvo.Services.Settings.Mobile.Abstractions;
using Bririvo.Services.Settings.Mobile.Model;

namespace Bririvo.Services.Settings.Mobile
{
    public class SettingService : ISettingService
    {
        SettingServiceOptions _options;
        ISettingServiceDataProviderAsync _settingProvider;
        ILogger<SettingService> _logger;
        public SettingService(IOptions<SettingServiceOptions> options
            ,ISettingServiceDataProviderAsync settingProvider
            ,ILogger<SettingService> logger)
        {
            _options = options.Value;
            _settingProvider = settingProvider;
            _logger = logger;
            // Table creation finishes here, but the preload it starts may still be running, so
            // early reads can go to the provider.
            Init();
        }
        /// <summary>
        /// With allowCache false the cache is neither read nor updated, even when the provider
        /// returns a cache duration.
        /// </summary>
        public async Task<T?> GetSettingAsync<T>(Guid id,bool allowCache = true)
        {
            string? value = null;
            if (allowCache)
            {
                var db = GetDb();
                var cachedSetting = await db.Table<SettingItem>()
                    .Where(o => o.Id == id)
                    .FirstOrDefaultAsync()
                    .ConfigureAwait(false);
                // A row whose Expires equals now counts as expired, for example one cached at
                // 10:00 for five minutes is served only until just before 10:05.
                if (cachedSetting != null && cachedSetting.Expires > DateTime.Now)
                {
                    value = cachedSetting.Value;
                }
                else
                {
                    //Cache expired or no cache item found, get from provider
                    var dbSetting = await _settingProvider.GetSettingAsync(id);
                    if (dbSetting != null)
                    {
                        value = dbSetting.Value;
                        // Ticks are 100 ns units, so a duration of 36,000,000,000 ticks keeps the
                        // row for one hour.
                        if (dbSetting.CacheDurationTicks != null)
                        {
                            // InsertOrReplace overwrites the expired row with the same Id.
                            await db.InsertOrReplaceAsync(new SettingItem
                            {
                                Id = id,
                                Value = dbSetting.Value,
                                Type = dbSetting.Type,
                                Expires = DateTime.Now.AddTicks(dbSetting.CacheDurationTicks.Value)
                            }).ConfigureAwait(false);
                        }
                    }
                }
            }
            else
            {
                //return fresh from provider
                var dbSetting = await _settingProvider.GetSettingAsync(id);
                if (dbSetting != null)
                {
                    value = dbSetting.Value;
                }

            }

            // A missing setting or a null value yields default(T), such as null for a string or 0
            // for an int.
            return value == null ? default : value.ConvertTo<T>(_logger);
        }

        /// <summary>
        /// Looks up each id in its own query, gathers the missing or expired ones, and fetches them
        /// all in a single provider call. An empty ids array makes no provider call.
        /// </summary>
        public async Task EnsureSettingsCachedAsync(params Guid[] ids)
        {
            var db = GetDb();
            
            //check if any of the ids are not in cache, if so, retrieve them with the provider
            List<Guid> retrieveIds = new List<Guid>();
            foreach (var id in ids)
            {
                var ar = await db.Table<SettingItem>()
                    .Where(o => o.Id == id)
                    .FirstOrDefaultAsync()
                    .ConfigureAwait(false);
                // Uses <= so that it marks exactly the rows GetSettingAsync would treat as stale.
                if (ar == null || ar.Expires <= DateTime.Now)
                {
                    retrieveIds.Add(id);
                }
            }
            if (retrieveIds.Any())
            {
                var dbSettings = await _settingProvider.GetSettingsAsync(retrieveIds);
                if (dbSettings.Any())
                {
                    await AddToCacheAsync(dbSettings).ConfigureAwait(false);
                }
            }

        }
        #region helpers
        /// <summary>
        /// The true argument stores DateTime values as ticks, and it matches the connection in Init
        /// so both read Expires the same way.
        /// </summary>
        private SQLiteAsyncConnection GetDb()
        {
            return new SQLiteAsyncConnection(_options.SettingsDatabasePath, true);
        }
        private void Init()
        {
            // A synchronous connection ensures the table exists before the constructor returns.
            var dbConnection = new SQLiteConnection(_options.SettingsDatabasePath, true);
            try
            {
                //Try to create table if not exists and check if it is compatible
                dbConnection.CreateTable<SettingItem>();
            }catch(Exception ex)
            {
                // An incompatible existing table is dropped and recreated, discarding every cached
                // row; later reads refill it from the provider.
                _logger.LogError(ex, nameof(Init));
                //Table altered, drop and recreate
                dbConnection.DropTable<SettingItem>();
                dbConnection.CreateTable<SettingItem>();
            }

            // Nothing observes this task's exceptions, including the ArgumentNullException for a
            // missing Target.
            _ = Task.Run(async () =>
            {
                if (_options.PreloadSettingsOnStartup)
                {
                    if(string.IsNullOrEmpty(_options.Target))
                    { 
                        throw new ArgumentNullException(nameof(_options.Target)); 
                    }
                    var dbSettings = await _settingProvider.GetSettingsByTargetAsync(_options.Target);
                    if (dbSettings.Any())
                    {
                        await AddToCacheAsync(dbSettings).ConfigureAwait(false);
                    }
                }
                // Runs after the target preload, so ids already cached there and still unexpired
                // are not fetched again.
                if (_options.PreloadSettings?.Any() == true)
                {
                    await EnsureSettingsCachedAsync(_options.PreloadSettings.ToArray()).ConfigureAwait(false);
                }
            });

        }

        /// <summary>
        /// Skips settings without CacheDurationTicks and inserts the rest one at a time, each with
        /// its expiry taken from DateTime.Now at its own insert.
        /// </summary>
        private async Task AddToCacheAsync<T>(T settings)where T:IEnumerable<Setting>
        {
            var db = GetDb();
            foreach (var setting in settings.Where(o => o.CacheDurationTicks.HasValue))
            {
                await db.InsertOrReplaceAsync(new SettingItem
                {
                    Id = setting.Id,
                    Value = setting.Value,
                    Type = setting.Type,
                    Expires = DateTime.Now.AddTicks(setting.CacheDurationTicks!.Value)
                }).ConfigureAwait(false);
            }
        }

        #endregion helpers

    }


}
