/*
 * Caches byte arrays under string keys, either in an in-memory cache or in a SQLite table of
 * DataCacheItem rows. It downloads through a caller-supplied delegate when an entry is missing,
 * stale or a refresh is requested. The constructor makes sure the table exists and subscribes to
 * sign-out messages. A sign-out clears memory entries by cancelling a static token that each entry
 * set through SetMemoryCache watches. Every database call opens a fresh async connection. A row is
 * fresh while its stored Date plus the requested duration is still later than the local clock.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Primitives;
using SQLite;
using Bririvo.Common.Mobile.Messages.Users;
using Bririvo.Services.Data.Mobile.Abstractions;

namespace Bririvo.Services.Data.Mobile;

public class DataCacheService : IDataCacheService
{
    /// <summary>
    /// Static, so one token source is shared by every instance; it is replaced after each
    /// cancellation so new entries get a live token.
    /// </summary>
    private static CancellationTokenSource _resetCacheToken = new();

    private readonly DataCacheServiceOptions _options;

    private readonly IMemoryCache _memoryCache;

    private readonly ILogger<DataCacheService> _logger;

    public DataCacheService(IOptions<DataCacheServiceOptions> options, IMemoryCache memoryCache, ILogger<DataCacheService> logger)
    {
        _options = options.Value;
        _memoryCache = memoryCache;
        _logger = logger;

        // Invoked before the database is opened, so anything it sets up is in place before table
        // creation.
        _options.OnInit?.Invoke();

        var connection = new SQLiteConnection(_options.CacheDatabasePath, true);

        try
        {
            connection.CreateTable<DataCacheItem>();
        }
        catch (Exception e)
        {
            _logger.LogError(e, "DataCacheService Constructor");
            // If creating the table fails, the table is dropped and recreated, which discards
            // every cached row.
            connection.DropTable<DataCacheItem>();
            connection.CreateTable<DataCacheItem>();
        }

        // Registered weakly against this instance; only the sign-out event triggers a purge.
        WeakReferenceMessenger.Default.Register<UserEventMessage>(this, async (r, m) =>
        {
            if (m.Value == UserEventMessageType.UserSignedOut)
            {
                await DeleteSecureDataAsync();
            }
        });
    }

    public async Task<byte[]> GetDataAsync(string cacheKey, bool isMemory, TimeSpan cacheDuration, Func<Task<byte[]>> downloadData, bool refresh = false)
    {
        byte[] data = null;

        if (isMemory)
        {
            // A refresh skips the lookup, and a null download removes any old entry instead of
            // caching null.
            if (refresh || !_memoryCache.TryGetValue(cacheKey, out data))
            {
                data = await downloadData();

                if (data != null)
                {
                    SetMemoryCache(cacheKey, data, cacheDuration);
                }
                else
                {
                    _memoryCache.Remove(cacheKey);
                }
            }
        }
        else
        {
            var db = GetDb();

            var item = await db.Table<DataCacheItem>().Where(o => o.Key == cacheKey).FirstOrDefaultAsync();

            // Rows whose Data is empty count as missing and fall through to a download.
            if (!refresh && item != null && item.Data.Any())
            {
                // With a 10-minute duration, a row dated 9:00 is served until 9:10; at 9:12 the
                // data is downloaded again, and a null result deletes the stale row.
                if (item.Date.Add(cacheDuration) > DateTime.Now)
                {
                    data = item.Data;
                }
                else
                {
                    data = await downloadData();

                    if (data != null)
                    {
                        await db.InsertOrReplaceAsync(new DataCacheItem { Key = cacheKey, Data = data, Date = DateTime.Now });
                    }
                    else
                    {
                        await db.DeleteAsync(item);
                    }
                }
            }
            else
            {
                data = await downloadData();

                if (data != null)
                {
                    await db.InsertOrReplaceAsync(new DataCacheItem { Key = cacheKey, Data = data, Date = DateTime.Now });
                }
                else if (item != null)
                {
                    await db.DeleteAsync(item);
                }
            }
        }

        return data;
    }

    public async Task<bool> GetIsDataAvailableAsync(string cacheKey, TimeSpan cacheDuration)
    {
        // A memory hit counts as available without a duration check, because memory entries expire
        // on their own; database rows are judged by Date plus cacheDuration.
        if (_memoryCache.TryGetValue(cacheKey, out byte[] _))
        {
            return true;
        }

        var item = await GetDb().Table<DataCacheItem>().FirstOrDefaultAsync(o => o.Key == cacheKey);

        return item != null && item.Date.Add(cacheDuration) > DateTime.Now;
    }

    public async Task DeleteDataAsync(string cacheKey)
    {
        _memoryCache.Remove(cacheKey);
        await GetDb().Table<DataCacheItem>().Where(o => o.Key == cacheKey).DeleteAsync();
    }

    public async Task DeleteSecureDataAsync()
    {
        await Task.Run(() =>
        {
            // Cancelling fires the change token in every memory entry set through SetMemoryCache,
            // so all of them expire; SQLite rows are not touched here.
            if (_resetCacheToken != null && !_resetCacheToken.IsCancellationRequested)
            {
                if (_resetCacheToken.Token.CanBeCanceled)
                {
                    _resetCacheToken.Cancel();
                    _resetCacheToken.Dispose();
                }
            }

            _resetCacheToken = new CancellationTokenSource();
        });
    }

    public async Task TryUpdateDataAsync(string cacheKey, IDataCacheService.GetNewDataDelegate getNewData, TimeSpan cacheDuration)
    {
        // A memory hit is transformed and re-set with a full new cacheDuration, and any database
        // row is left unchanged.
        if (_memoryCache.TryGetValue(cacheKey, out byte[] data) && data != null)
        {
            SetMemoryCache(cacheKey, getNewData(data), cacheDuration);
            return;
        }

        var db = GetDb();
        var item = await db.Table<DataCacheItem>().FirstOrDefaultAsync(o => o.Key == cacheKey);

        // When neither memory nor the database holds the key, nothing is created.
        if (item != null)
        {
            item.Data = getNewData(item.Data);
            item.Date = DateTime.Now;
            await db.InsertOrReplaceAsync(item);
        }
    }

    private void SetMemoryCache(string cacheKey, byte[] data, TimeSpan cacheDuration)
    {
        // An entry ends at cacheDuration from now or when the shared token is cancelled, whichever
        // comes first.
        var options = new MemoryCacheEntryOptions().SetAbsoluteExpiration(cacheDuration).AddExpirationToken(new CancellationChangeToken(_resetCacheToken.Token));

        _memoryCache.Set(cacheKey, data, options);
    }

    private SQLiteAsyncConnection GetDb() => new(_options.CacheDatabasePath, true);
}
