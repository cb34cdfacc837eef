/*
 * Starts a local site API server and builds the mobile services over it, with each database under
 * its own temp path. xUnit calls InitializeAsync for each test case's instance, so every case gets
 * fresh services and a fresh server. The tests fetch services from that provider and check refused
 * sign-in, saving and removing a preference, and keeping a behaviour date. DisposeAsync removes
 * this instance's messenger registrations, then disposes the provider, then the server.
 */
using Bririvo.Common.Mobile.Messages;
using Bririvo.Services.Users.Mobile.Abstractions;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace Bririvo.Mobile.GALDEVAN.Tests;

/// <summary>The mobile services as the app registers them, over DataService and the site API stand-in.</summary>
public abstract class MobileServicesTestsBase : IAsyncLifetime
{
    /// <summary>
    /// Set in InitializeAsync, as Url is; null! only satisfies the nullable checks until then.
    /// </summary>
    private WebApplication _app = null!;
    private ServiceProvider _services = null!;
    protected string Url = null!;

    protected T Get<T>() where T : notnull => _services.GetRequiredService<T>();

    public async Task InitializeAsync()
    {
        (_app, Url) = await SiteApi.Server.StartAsync();
        // One random prefix gives the cache, preference and behaviour databases separate files
        // that belong to this case.
        var db = Path.Combine(Path.GetTempPath(), $"services-{Guid.NewGuid()}");
        var services = new ServiceCollection().AddLogging();
        services.AddNetService();
        services.AddDataCacheService(o => o.CacheDatabasePath = db + "-cache.db");
        // Points the data service at the server that was just started, with the secret header name
        // and value.
        services.AddDataService_GALDEVAN(o => (o.ApiBaseUrl, o.ApiSecretParam, o.ApiSecretValue) = (Url, "X-Api-Secret", "local-site-api-secret"));
        services.AddDeviceService(o => o.PushAppName = "GALDEVAN");
        services.AddDeviceService_GALDEVAN();
        services.AddUserService();
        services.AddUserService_GALDEVAN();
        services.AddUserPreferencesService(o => o.PreferenceDatabasePath = db + "-preferences.db");
        services.AddUserBehaviorService(o => o.BehaviorDatabasePath = db + "-behavior.db");
        services.AddVisitorService();
        services.AddVisitorService_GALDEVAN();
        services.AddPatientService_GALDEVAN();
        services.AddPassService_GALDEVAN();
        services.AddAcquiringService_GALDEVAN();
        _services = services.BuildServiceProvider();
    }

    public async Task DisposeAsync()
    {
        // Removes the preference test's handler, registered under this instance, so it cannot fire
        // in later tests.
        WeakReferenceMessenger.Default.UnregisterAll(this);
        // The provider is disposed before the server, so the services stop before the API they
        // call goes away.
        await _services.DisposeAsync();
        await _app.DisposeAsync();
    }
}

/// <summary>
/// A successful sign-in keeps the user in SecureStorage, which has no implementation on plain net10.0
/// until the Host's Essentials stand-ins exist: sign-in, sign-out, the idle sign-out on resume and the
/// per-user keys of preferences and behaviours are not tested here yet.
/// </summary>
public class UserServicesTests : MobileServicesTestsBase
{
    [Theory]
    [InlineData("test.patient@mail.example", "wrong")]
    [InlineData("nobody@mail.example", "Patient-2026")]
    public async Task RefusedSignInLeavesNobodySignedIn(string login, string password)
    {
        var users = Get<IUserService>();
        var result = await users.SignInWithPasswordAsync(login, password);
        // A wrong password and an unknown login must each fail with a message for the user and
        // leave nobody signed in.
        Assert.False(result.Data.IsSuccess);
        Assert.NotNull(result.UserErrorMessage);
        Assert.False(users.IsUserAuthenticated);
    }

    [Theory]
    [InlineData("5", 5)]
    [InlineData(null, 7)]
    public async Task SavedPreferenceIsReadBackAndNullRemovesIt(string? value, int expected)
    {
        var preferences = Get<IUserPreferencesService>();
        // Seeds 3 first so the null case has something to remove. Saving null then makes reads
        // fall back to the default 7, while saving 5 reads back 5.
        await preferences.SavePreferenceAsync("count", "3");
        // Starts as "none" so the last assertion proves that a message arrived, including the null
        // case, where the value sent is null.
        string? sent = "none";
        WeakReferenceMessenger.Default.Register<UserPreferenceMessage>(this, (_, m) => sent = m.Value.Value);

        await preferences.SavePreferenceAsync("count", value);

        Assert.Equal(expected, await preferences.GetPreferenceAsync("count", 7));
        // The synchronous read must agree with the async one.
        Assert.Equal(expected, preferences.GetPreference("count", 7));
        Assert.Equal(value, sent);
    }

    [Fact]
    public async Task BehaviorDateIsKeptUnderItsKey()
    {
        var behaviors = Get<IUserBehaviorService>();
        var date = new DateTime(2026, 5, 1, 10, 30, 0);
        await behaviors.SetBehaviorDateAsync("tour", date);
        Assert.True(behaviors.ContainsBehavior("tour"));
        Assert.Equal(date, await behaviors.GetBehaviorDateAsync("tour"));
        // A key that was never set is absent and reads as null rather than a default date.
        Assert.False(behaviors.ContainsBehavior("other"));
        Assert.Null(await behaviors.GetBehaviorDateAsync("other"));
    }
}
