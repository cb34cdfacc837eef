/*
 * Builds the app's service provider from layered configuration: the embedded appsettings.json
 * first, then environment variables with the GALDEVAN_ prefix, which override it because later
 * sources win. Each service's options are bound from the section of its name, and database paths
 * are made absolute under the app data directory. The provider built from all the registrations is
 * returned.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Plugin.Firebase.CloudMessaging;
using Bririvo.Services.Data.Mobile;
using Bririvo.Services.Data.Mobile.GALDEVAN;
using Bririvo.Services.Device.Mobile;
using Bririvo.Services.Settings.Mobile;
using FileSystem = Microsoft.Maui.Storage.FileSystem;

namespace Bririvo.Mobile.GALDEVAN;

public partial class App
{
    /// <summary>
    /// Registers every service the pages resolve, with the options of appsettings.json; an
    /// environment variable GALDEVAN_Section__Key overrides a value.
    /// </summary>
    private static IServiceProvider ConfigureServices()
    {
        using var settings = typeof(App).Assembly.GetManifestResourceStream("appsettings.json")!;
        var configuration = new ConfigurationBuilder()
            .AddJsonStream(settings)
            .AddEnvironmentVariables("GALDEVAN_")
            .Build();
        // Joins the app data directory with a relative path from the configuration; the key must
        // be present, since a null value makes Path.Combine throw.
        string DataPath(string key) => Path.Combine(FileSystem.AppDataDirectory, configuration[key]!);

        var services = new ServiceCollection();
        services.AddLogging(logging => logging.AddConfiguration(configuration.GetSection("Logging")).AddConsole());
        services.AddNetService();
        services.AddDataCacheService(o => o.CacheDatabasePath = DataPath("DataCacheService:CacheDatabasePath"));
        services.AddDataService_GALDEVAN(o => configuration.GetSection("DataService").Bind(o));
        services.AddDeviceService(o =>
        {
            configuration.GetSection("DeviceService").Bind(o);
            o.GetPushTokenAsync = async () =>
            {
                // Checks the messaging setup before reading the token; this runs when
                // GetPushTokenAsync is invoked, not while services are registered.
                await CrossFirebaseCloudMessaging.Current.CheckIfValidAsync();
                return await CrossFirebaseCloudMessaging.Current.GetTokenAsync();
            };
        });
        services.AddDeviceService_GALDEVAN();
        services.AddSettingService(o =>
        {
            configuration.GetSection("SettingService").Bind(o);
            // Set after Bind so the absolute path replaces the relative value the section bound to
            // the same property.
            o.SettingsDatabasePath = DataPath("SettingService:SettingsDatabasePath");
        });
        services.AddSettingService_GALDEVAN();
        services.AddUserService();
        services.AddUserService_GALDEVAN();
        services.AddPatientService_GALDEVAN();
        services.AddVisitorService();
        services.AddVisitorService_GALDEVAN();
        services.AddAcquiringService_GALDEVAN();
        services.AddPassService_GALDEVAN();

        return services.BuildServiceProvider();
    }
}
