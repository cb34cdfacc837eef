/*
 * Checks two caching services, each built from its own service collection over a fresh database
 * file in the temp folder, so runs never share stored data. The cache tests fetch through a
 * factory that returns a one-byte array holding a running download number, so the returned byte
 * shows how many times the cache fell through to the factory. The setting tests do the same with a
 * provider that numbers each of its reads.
 */
using Bririvo.Common.Mobile.Messages.Users;
using Bririvo.Services.Data.Mobile.Abstractions;
using Bririvo.Services.Settings.Abstractions;
using Bririvo.Services.Settings.Abstractions.Model;
using Bririvo.Services.Settings.Mobile.Abstractions;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;

namespace Bririvo.Mobile.GALDEVAN.Tests;

public class DataCacheServiceTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test case, so every case gets its own database file
    /// and download counter.
    /// </summary>
    private readonly IDataCacheService _cache = new ServiceCollection().AddLogging()
        .AddDataCacheService(o => o.CacheDatabasePath = Path.Combine(Path.GetTempPath(), $"cache-{Guid.NewGuid()}.db"))
        .Services.BuildServiceProvider().GetRequiredService<IDataCacheService>();

    private int _downloads;

    /// <summary>
    /// On a miss the factory bumps the counter and returns it as the single byte, so the first
    /// fetch yields [1] and the second [2]. The sign-out test shows the isMemory flag deciding
    /// whether an entry is dropped when the user signs out.
    /// </summary>
    private Task<byte[]> GetAsync(string key, bool isMemory, int ms = 2000)
        => _cache.GetDataAsync(key, isMemory, TimeSpan.FromMilliseconds(ms), () => Task.FromResult(new[] { (byte)++_downloads }));

    /// <summary>
    /// The cache receives messages from the default messenger, as the sign-out test shows, so its
    /// registrations are removed after each case to keep later cases' messages away from it.
    /// </summary>
    public void Dispose() => WeakReferenceMessenger.Default.UnregisterAll(_cache);

    [Theory]
    [InlineData(true), InlineData(false)]
    public async Task StoredValueIsReadBackUntilItExpires(bool isMemory)
    {
        Assert.Equal([1], await GetAsync("k", isMemory, 500));
        Assert.Equal([1], await GetAsync("k", isMemory, 500));
        // Waits past the 500 ms lifetime, so the third read misses and the factory runs a second
        // time.
        await Task.Delay(700);
        Assert.Equal([2], await GetAsync("k", isMemory, 500));
    }

    [Fact]
    public async Task SignOutClearsOnlyTheUserDependentPart()
    {
        await GetAsync("user", true);
        await GetAsync("public", false);
        WeakReferenceMessenger.Default.Send(new UserEventMessage(UserEventMessageType.UserSignedOut));
        // Send does not wait for the cache to finish clearing, so the test pauses before reading.
        await Task.Delay(300);
        // The user entry was dropped and is fetched again, the third download after user=1 and
        // public=2; the public entry still returns its first value, 2.
        Assert.Equal([3], await GetAsync("user", true));
        Assert.Equal([2], await GetAsync("public", false));
    }
}

public class SettingServiceTests
{
    private class Provider : ISettingServiceDataProviderAsync
    {
        public int Reads;
        public long? CacheDurationTicks;

        public Task<Setting> GetSettingAsync(Guid settingId)
            => Task.FromResult(new Setting { Id = settingId, Value = (++Reads).ToString(), CacheDurationTicks = CacheDurationTicks });

        public Task<IQueryable<Setting>> GetSettingsAsync(IEnumerable<Guid> settingIds) => throw new NotSupportedException();

        public Task<IQueryable<Setting>> GetSettingsByTargetAsync(string target) => throw new NotSupportedException();
    }

    /// <summary>
    /// Ticks are 100 ns each, so 36,000,000,000 is one hour and 1 tick expires at once. A null
    /// duration, a one-tick duration or allowCache false each force a second provider read, which
    /// returns 2.
    /// </summary>
    [Theory]
    [InlineData(36_000_000_000L, true, 1)]
    [InlineData(null, true, 2)]
    [InlineData(1L, true, 2)]
    [InlineData(36_000_000_000L, false, 2)]
    public async Task CachedSettingIsReadUntilItExpires(long? cacheDurationTicks, bool allowCache, int expected)
    {
        var provider = new Provider { CacheDurationTicks = cacheDurationTicks };
        var services = new ServiceCollection().AddLogging().AddSingleton<ISettingServiceDataProviderAsync>(provider);
        services.AddSettingService(o => o.SettingsDatabasePath = Path.Combine(Path.GetTempPath(), $"settings-{Guid.NewGuid()}.db"));
        var settings = services.BuildServiceProvider().GetRequiredService<ISettingService>();
        var id = Guid.NewGuid();

        // The database is new, so the first read goes to the provider, which numbers it 1.
        Assert.Equal(1, await settings.GetSettingAsync<int>(id));
        Assert.Equal(expected, await settings.GetSettingAsync<int>(id, allowCache));
    }
}
