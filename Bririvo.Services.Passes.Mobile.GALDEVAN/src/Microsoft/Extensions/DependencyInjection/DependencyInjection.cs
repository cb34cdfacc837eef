/*
 * Registers the GALDEVAN PassService as the IPassService implementation and hands back a builder
 * wrapping the same collection for further chained registrations.
 */
using Microsoft.Extensions.DependencyInjection;
using Bririvo.Common.Services;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Passes.Mobile.Abstractions;
using Bririvo.Services.Passes.Mobile.GALDEVAN;
using Bririvo.Services.Users.Mobile.Abstractions;
using Bririvo.Services.Visitors.Mobile.Abstractions;

namespace Microsoft.Extensions.DependencyInjection
{
    public static partial class DependencyInjection
    {
        public static IServiceBuilder AddPassService_GALDEVAN(this IServiceCollection services)
        {
            // As a singleton, one PassService is created and its three dependencies are resolved
            // once for the provider's lifetime.
            services.AddSingleton<IPassService, PassService>();
            return new ServiceBuilder(services);
        }
    }
}
