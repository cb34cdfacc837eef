/*
 * Registers NetService as the container's single INetService and hands back a ServiceBuilder
 * wrapping the same collection for further setup.
 */
using Microsoft.Extensions.DependencyInjection;
using Bririvo.Common.Services;
using Bririvo.Services.Net.Mobile.Abstractions;
using Bririvo.Services.Net.Mobile;

namespace Microsoft.Extensions.DependencyInjection
{
    public static partial class DependencyInjection
    {
        public static IServiceBuilder AddNetService(this IServiceCollection services)
        {
            // As a singleton, one NetService serves the whole container, while each handler it
            // returns is still a new instance.
            services.AddSingleton<INetService, NetService>();
            return new ServiceBuilder(services);
        }
    }
}
