using Microsoft.Extensions.DependencyInjection;

namespace Snowflake.SnowConvert.Testbed.Coordination;

internal sealed class KeyedTableEnrichmentPassRegistry : ITableEnrichmentPassRegistry
{
    /// <summary>
    /// The ordered enrichment passes exposed by this registry.
    /// </summary>
    public IReadOnlyList<ITableEnrichmentPass> Passes { get; }

    /// <summary>
    /// Resolves the passes registered under <paramref name="order"/>'s keys, in that order.
    /// </summary>
    public KeyedTableEnrichmentPassRegistry(IServiceProvider services, IReadOnlyList<string> order)
    {
        Passes = order.Select(key => services.GetRequiredKeyedService<ITableEnrichmentPass>(key)).ToList();
    }
}

