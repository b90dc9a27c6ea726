/*
 * Wraps a table's start/end column pair as an enrichment directive keyed on the table and start
 * column, and checks whether the working state already holds that pair before it is applied.
 */
namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

/// <summary>
/// Sets an explicit (<c>ColumnDeb</c>, <c>ColumnFin</c>) pair on a table's
/// temporal alignments; satisfied once the table already holds that pair.
/// </summary>
internal sealed record TemporalAlignmentDirective(Models.TemporalAlignmentEntry Entry, IReadOnlyList<ContractFactRef> Sources)
    : ContractFactDirective(Models.GraphLevelEnrichmentTypes.TemporalAlignment, Entry.Table, Entry.ColumnDeb, Sources)
{

    internal override string Describe() => $"{Type} {Entry.Table} {Entry.ColumnDeb} -> {Entry.ColumnFin}";

    /// <summary>
    /// False when the table is not in the state; otherwise both columns must match ignoring case,
    /// so a held ("DATE_DEB", "DATE_FIN") satisfies an entry ("date_deb", "Date_Fin").
    /// </summary>
    internal override bool IsSatisfiedBy(EnrichmentWorkingState state)
        => state.TryGetTableIndex(Table, out var tableIndex)
           && state[tableIndex].TemporalAlignments.Any(held =>
               string.Equals(held.ColumnDeb, Entry.ColumnDeb, StringComparison.OrdinalIgnoreCase)
               && string.Equals(held.ColumnFin, Entry.ColumnFin, StringComparison.OrdinalIgnoreCase));

    internal override void ApplyTo(EnrichmentWorkingState state, EnrichmentContext ctx)
        => state.ApplyTemporalAlignment(Entry, ctx);

    /// <summary>
    /// Returns the entry and sources only.
    /// </summary>
    public void Deconstruct(out Models.TemporalAlignmentEntry Entry, out IReadOnlyList<ContractFactRef> Sources)
    {
        Entry = this.Entry;
        Sources = this.Sources;
    }
}
