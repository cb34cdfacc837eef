/*
 * Binds the caller's settings options and registers the settings service in the container,
 * returning a builder over the same collection so more registrations can be chained.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using Bririvo.Common.Services;
using Bririvo.Services.Settings.Mobile;
using Bririvo.Services.Settings.Mobile.Abstractions;

namespace Microsoft.Extensions.DependencyInjection
{
    public static partial class DependencyInjection
    {
        public static IServiceBuilder AddSettingService(this IServiceCollection services, Action<SettingServiceOptions> configureOptions)
        {
            // The delegate is not run here; it is applied when the options are first resolved from
            // the container.
            services.Configure(configureOptions);
            // Singleton, so the constructor's table setup and background preload run once per
            // container.
            services.AddSingleton<ISettingService, SettingService>();
            return new ServiceBuilder(services);
        }
    }
}
