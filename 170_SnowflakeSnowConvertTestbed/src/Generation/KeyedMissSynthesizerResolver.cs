/*
 * Finds the miss synthesizer for a value type by asking the DI container for a service keyed by
 * that Type.
 */
namespace Snowflake.SnowConvert.Testbed.Generation;

using System;

/// <summary>Default resolver — looks up <c>IMissSynthesizer</c> via the DI service locator.</summary>
internal sealed class KeyedMissSynthesizerResolver : IMissSynthesizerResolver
{
    private readonly IServiceProvider serviceProvider;

    public KeyedMissSynthesizerResolver(IServiceProvider serviceProvider) => this.serviceProvider = serviceProvider;

    /// <summary>
    /// Yields null, not an exception, when nothing is registered under that exact Type key.
    /// </summary>
    public IMissSynthesizer? Resolve(Type valueType) =>
        Microsoft.Extensions.DependencyInjection.ServiceProviderKeyedServiceExtensions.GetKeyedService<IMissSynthesizer>(serviceProvider, valueType);
}
