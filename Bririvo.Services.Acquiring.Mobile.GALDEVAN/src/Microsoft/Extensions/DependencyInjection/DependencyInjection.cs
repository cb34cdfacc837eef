/*
 * Registers the acquiring service in the container, returning a builder so further registrations
 * can be chained.
 */
using Bririvo.Common.Services;
using Bririvo.Services.Acquiring.Mobile.Abstractions;
using Bririvo.Services.Acquiring.Mobile.GALDEVAN;

namespace Microsoft.Extensions.DependencyInjection
{
    public static partial class DependencyInjection
    {
        public static IServiceBuilder AddAcquiringService_GALDEVAN(this IServiceCollection services)
        {
            // As a singleton, one instance and its injected services are shared for the
            // container's lifetime.
            services.AddSingleton<IAcquiringService, AcquiringService>();

            return new ServiceBuilder(services);
        }
    }
}
