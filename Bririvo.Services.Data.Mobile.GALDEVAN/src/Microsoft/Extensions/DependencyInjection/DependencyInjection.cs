using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Bririvo.Common.Services;
using Bririvo.Services.Data.Mobile.GALDEVAN;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;

// ReSharper disable once CheckNamespace
namespace Microsoft.Extensions.DependencyInjection;

/// <summary>
/// Расширения для DI.
/// </summary>
public static partial class DependencyInjection
{
    /// <summary>
    /// Добавляет сервис получения данных.
    /// </summary>
    /// <param name="services">Сервисы.</param>
    /// <param name="dataServiceOptions">Настройки сервиса.</param>
    /// <returns>Строитель сборки.</returns>
    public static IServiceBuilder AddDataService_GALDEVAN(this IServiceCollection services, Action<DataServiceOptions> dataServiceOptions)
    {
        // The options delegate runs when the options are first resolved, not here.
        services.Configure(dataServiceOptions);

        // One DataService instance is shared for the app's lifetime, so anything it depends on
        // must also live that long.
        services.AddSingleton<IDataService, DataService>();
        return new ServiceBuilder(services);
    }
}
