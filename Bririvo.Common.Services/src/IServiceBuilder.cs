/*
 * Exposes a service collection that registration code can add dependency injection services to.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Bririvo.Common.Services;

public interface IServiceBuilder
{
    IServiceCollection Services { get; }
}
