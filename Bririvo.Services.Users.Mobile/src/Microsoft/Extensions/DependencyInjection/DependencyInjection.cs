/*
 * Registers the user, user-preference and user-behavior services as singletons in a
 * dependency-injection container, each returning a ServiceBuilder over the same collection for
 * further chained setup. The preference and behavior registrations also bind their options
 * delegate and add logging.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Bririvo.Common.Services;
using Bririvo.Services.Users.Mobile;
using Bririvo.Services.Users.Mobile.Abstractions;

namespace Microsoft.Extensions.DependencyInjection; 

public static partial class DependencyInjection {
    public static IServiceBuilder AddUserService(this IServiceCollection services) {
        services.AddSingleton<IUserService, UserService>();
        
        return new ServiceBuilder(services);
    }
    
    public static IServiceBuilder AddUserPreferencesService
        (this IServiceCollection services, Action<UserPreferencesServiceOptions> options) {
        // Options delegates are applied when the options are first resolved, not here.
        services.Configure(options);
        services.AddLogging();
        // One shared instance per container.
        services.AddSingleton<IUserPreferencesService, UserPreferencesService>();

        return new ServiceBuilder(services);
    }
    
    public static IServiceBuilder AddUserBehaviorService
        (this IServiceCollection services, Action<UserBehaviorServiceOptions> options) {
        services.Configure(options);
        services.AddLogging();
        services.AddSingleton<IUserBehaviorService, UserBehaviorService>();

        return new ServiceBuilder(services);
    }
}
