using System.Text.Json.Serialization;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// One chain-edge in a procedure's FK skeleton: an equi-join between two table aliases, in
/// pre-order of the FROM tree. Populated by Procs.SkeletonEmitter.CanonicalEdgeWalk while walking
/// the FROM clause; carries enough shape info to rebuild the canonical SQL text and to drive
/// row-set assembly downstream. <c>LeftColumns</c> and <c>RightColumns</c> are positionally aligned
/// so composite-key joins post as multi-pair FK edges (jc34's <c>sales_transaction_line_item
/// !- transaction_d503</c>).
/// </summary>
public sealed record JoinEdgeRecord(
    string LeftTable,
    IReadOnlyList<string> LeftColumns,
    string RightTable,
    IReadOnlyList<string> RightColumns,
    string JoinType,
    bool IsAnti,
    [property: JsonIgnore]
    IReadOnlyList<TableRef>? NullExtendedRefs = null)
{
    /// <summary>Canonical small-vocabulary join type. Extend at the source, not per call-site.</summary>
    public const string InnerJoinType = "inner";

    /// <summary>
    /// Full left-side table columns — same content as LeftColumns but with the complete TableColumn
    /// list. Used by GenerationEngine to build a complete generation_spec seed.
    /// </summary>
    public IReadOnlyList<ColumnDefinition> LeftColumnDefinitions { get; init; }

    /// <summary>Full right-side table columns. See LeftColumnDefinitions.</summary>
    public IReadOnlyList<ColumnDefinition> RightColumnDefinitions { get; init; }
}
