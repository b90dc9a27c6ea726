namespace Snowflake.SnowConvert.Testbed.Coordination;

internal sealed class KeyedTableEnrichmentPassRegistry : ITableEnrichmentPassRegistry
{
    /// <summary>
    /// The ordered enrichment passes exposed by this registry.
    /// </summary>
    public IReadOnlyList<ITableEnrichmentPass> Passes { get; }
}
