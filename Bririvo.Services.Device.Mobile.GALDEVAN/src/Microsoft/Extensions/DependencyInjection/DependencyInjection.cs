/*
 * Registers the device-service data provider and returns a builder over the same collection for
 * chaining.
 */
using Bririvo.Common.Services;
using Bririvo.Services.Device.Mobile.Abstractions;
using Bririvo.Services.Device.Mobile.GALDEVAN;

namespace Microsoft.Extensions.DependencyInjection;

public static partial class DependencyInjection
{
    public static IServiceBuilder AddDeviceService_GALDEVAN(this IServiceCollection services)
    {
        // As a singleton, the provider and the data service it captures are resolved once and
        // shared.
        services.AddSingleton<IDeviceServiceDataProvider, DeviceServiceDataProvider>();
        return new ServiceBuilder(services);
    }
}
