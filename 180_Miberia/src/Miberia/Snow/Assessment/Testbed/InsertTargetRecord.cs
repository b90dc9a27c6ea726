namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// One INSERT statement's lineage: the target table and the (target → source table.column)
/// triples for each resolvable column. Emitted by the SourceWarehouse.CollectInsertLineage phase
/// and folded into the per-procedure table classification by Procs.Plan_A.
/// </summary>
public sealed record InsertTargetRecord(
    string TargetTable,
    IEnumerable<InsertColumnMapping> Columns)
{
    /// <summary>
    /// Source columns that bind to a single placeholder literal somewhere in the statement
    /// (VALUES tuple or SELECT WHERE). Invariant fill — applied to rows created by the INSERT.
    /// </summary>
    public IReadOnlyList<string> StatementConstantColumns { get; init; }

    /// <summary>Columns in GROUP BY / DISTINCT — rows distinct on these are deduped.</summary>
    public IReadOnlyList<string> GroupByColumns { get; init; }

    /// <summary>
    /// Per-target-column value derivations from the INSERT SELECT map — constant, sequence, lookup,
    /// or arithmetic. Applied by SpecPhase 1 to override the pair-distribution dependent default.
    /// Existing `Columns` (the leaf source column mirror) stays for back-compat.
    /// </summary>
    public IReadOnlyList<InsertColumnDerivation> Derivations { get; init; }
}
