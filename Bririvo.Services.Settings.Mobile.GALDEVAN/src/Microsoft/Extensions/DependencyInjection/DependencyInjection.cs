/*
 * Registers the GALDEVAN settings data provider and returns a builder over the same collection, so
 * further registrations can be chained.
 */
using Bririvo.Common.Services;
using Bririvo.Services.Settings.Abstractions;
using Bririvo.Services.Settings.Mobile.GALDEVAN;

namespace Microsoft.Extensions.DependencyInjection
{
    public static partial class DependencyInjection
    {
        public static IServiceBuilder AddSettingService_GALDEVAN(this IServiceCollection services)
        {
            // As a singleton, one provider and the IDataService it receives are shared for the
            // container's lifetime.
            services.AddSingleton<ISettingServiceDataProviderAsync, SettingServiceDataProvider>();

            return new ServiceBuilder(services);
        }
    }
}
