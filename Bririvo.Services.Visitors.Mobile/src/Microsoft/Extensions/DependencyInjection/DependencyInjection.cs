/*
 * Registers the visitor service with a dependency injection container and returns a builder
 * created from the same service collection for chained setup.
 */
using Microsoft.Extensions.DependencyInjection;
using Bririvo.Common.Services;
using Bririvo.Services.Visitors.Mobile;
using Bririvo.Services.Visitors.Mobile.Abstractions;

namespace Microsoft.Extensions.DependencyInjection
{
    public static partial class DependencyInjection
    {
        public static IServiceBuilder AddVisitorService(this IServiceCollection services)
        {
            // Singleton lifetime: the container shares one VisitorService instance across all
            // resolutions.
            services.AddSingleton<IVisitorService, VisitorService>();
            return new ServiceBuilder(services);
        }
    }
}
