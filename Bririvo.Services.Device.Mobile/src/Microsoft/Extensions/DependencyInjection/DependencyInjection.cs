/*
 * Binds the options callback to DeviceServiceOptions and adds DeviceService as one shared
 * IDeviceService instance, so its saved brightness is app-wide; returns a ServiceBuilder over the
 * same collection for chaining.
 */
using Bririvo.Common.Services;
using Bririvo.Services.Device.Mobile.Abstractions;

namespace Microsoft.Extensions.DependencyInjection;

public static partial class DependencyInjection
{
    /// <summary>
    /// Зарегистрировать сервис работы с устройства
    /// </summary>
    public static IServiceBuilder AddDeviceService(this IServiceCollection services, Action<Bririvo.Services.Device.Mobile.DeviceServiceOptions> configureOptions)
    {
        services.Configure(configureOptions);
        services.AddSingleton<IDeviceService, Bririvo.Services.Device.Mobile.DeviceService>();

        return new ServiceBuilder(services);
    }
}
