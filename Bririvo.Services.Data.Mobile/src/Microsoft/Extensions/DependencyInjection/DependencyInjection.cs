/*
 * Registers the data cache: the options callback, a memory cache, and DataCacheService as the
 * single shared IDataCacheService. Its constructor, with table setup and the sign-out
 * subscription, therefore runs at most once per container.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Bririvo.Common.Services;
using Bririvo.Services.Data.Mobile;
using Bririvo.Services.Data.Mobile.Abstractions;

namespace Microsoft.Extensions.DependencyInjection;

public static partial class DependencyInjection
{
    public static IServiceBuilder AddDataCacheService(this IServiceCollection services, Action<DataCacheServiceOptions> cacheServiceOptions)
    {
        services.Configure(cacheServiceOptions);
        services.AddMemoryCache();
        services.AddSingleton<IDataCacheService, DataCacheService>();
        return new ServiceBuilder(services);
    }
}
