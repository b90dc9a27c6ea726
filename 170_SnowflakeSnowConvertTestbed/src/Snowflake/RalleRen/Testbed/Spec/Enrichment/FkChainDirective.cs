/*
 * Wraps one foreign-key join edge as an enrichment directive, keyed on the child table and child
 * column, which hands its entry to the working state's FK-chain application.
 */
namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

/// <summary>
/// Contributes a single join edge (child column -> parent column) to an FK chain.
/// </summary>
internal sealed record FkChainDirective(Models.FkChainEntry Entry, IReadOnlyList<ContractFactRef> Sources)
    : ContractFactDirective(Models.GraphLevelEnrichmentTypes.FkChains, Entry.ChildTable, Entry.ChildCol, Sources)
{

    internal override string Describe() => $"{Type} {Entry.ChildTable}.{Entry.ChildCol} -> {Entry.ParentTable}.{Entry.ParentCol}";

    /// <summary>
    /// Always returns false, so this directive never counts as already present in the working
    /// state.
    /// </summary>
    internal override bool IsSatisfiedBy(EnrichmentWorkingState state) => false;

    internal override void ApplyTo(EnrichmentWorkingState state, EnrichmentContext ctx)
        => state.ApplyFkChain(Entry, ctx);

    /// <summary>
    /// Yields only the entry and sources, not the type, table or column passed to the base.
    /// </summary>
    public void Deconstruct(out Models.FkChainEntry Entry, out IReadOnlyList<ContractFactRef> Sources)
    {
        Entry = this.Entry;
        Sources = this.Sources;
    }
}
