/*
 * Wraps a caller-supplied service collection; Services returns the same instance passed to the
 * constructor.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Bririvo.Common.Services;

public class ServiceBuilder(IServiceCollection services) : IServiceBuilder
{
    public IServiceCollection Services { get; } = services;
}
