/*
 * Registers VisitorServiceDataProvider as the singleton IVisitorServiceDataProvider, then wraps
 * the same collection in a new ServiceBuilder for the caller.
 */
using Bririvo.Common.Services;
using Bririvo.Services.Visitors.Mobile.Abstractions;
using Bririvo.Services.Visitors.Mobile.GALDEVAN;

namespace Microsoft.Extensions.DependencyInjection;

public static partial class DependencyInjection
{
    public static IServiceBuilder AddVisitorService_GALDEVAN(this IServiceCollection services)
    {
        _ = services.AddSingleton<IVisitorServiceDataProvider, VisitorServiceDataProvider>();

        return new ServiceBuilder(services);
    }
}
