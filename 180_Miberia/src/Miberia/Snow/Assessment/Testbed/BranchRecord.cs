using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// One branch construct extracted from the source.
///
/// <para>Contract: <c>schema/branch_f*.avsc</c>. See that file for the authoritative
/// schema.</para>
/// </summary>
public sealed record BranchRecord(
    /// <summary>Stable integer ID within the emitting unit.</summary>
    int BranchId,
    /// <summary>One of the <see cref="ConstructKinds"/> constants.</summary>
    string ConstructKind,
    /// <summary>1-based source line where the predicate text starts.</summary>
    int Line,
    /// <summary>Reconstructed SQL text of the predicate.</summary>
    string PredicateText,
    /// <summary>Resolved column references found in the predicate.</summary>
    IReadOnlyList<ResolvedColumnRef> Columns,
    /// <summary>Structured abstract-syntax tree of the predicate — distinguishes and/or/not and comparison operators structurally.</summary>
    PredicateNode? Predicate = null,
    /// <summary>
    /// Optional refinement of <paramref name="ConstructKind"/>. For <c>PREDICATE</c>
    /// branches, one of the <see cref="ConstructSubKinds"/> constants. Nullable —
    /// pre-refinement records and non-predicate construct kinds omit it.
    /// </summary>
    string? ConstructSubKind = null,
    /// <summary>
    /// Optional in-memory projection of the wire-format <see cref="Predicate"/> tree's
    /// distinct parameter-name set — first-occurrence order. <c>null</c> when the tree
    /// carries no <see cref="PredicateNode.Parameter"/> reference. Excluded from the
    /// wire format: the JSON tree already carries every truth the set encodes
    /// (the leaf operator's AST shape unambiguously identifies the placeholder), so
    /// the field is recomputed on demand by
    /// <see cref="BranchPredicateParameters.Collect"/> at the point of consumer
    /// need rather than persisted twice.
    /// </summary>
    [property: JsonIgnore]
    IReadOnlyList<string>? Parameters = null)
{
    /// <summary>
    /// <paramref name="ConstructSubKind"/> value: the predicate's columns resolve to a
    /// host-language runtime environment rather than the schema (its determination is not
    /// testbed-visible). Emitted on trace; pruned by analysis, not by a filter.
    /// </summary>
    public const string SubKindEnvironmental = "environmental";

    /// <summary>
    /// <paramref name="ConstructSubKind"/> value: the predicate's columns resolve only to an
    /// outer, already-processed unit's table (a transaction control-flow state), so its value
    /// reflects the scoping transaction's outcome rather than this unit's own data — the
    /// divergence lies upstream. Unreachable once facet construction unifies channels A and B.
    /// </summary>
    public const string SubKindTransactionState = "transaction-state";

    /// <summary>
    /// <paramref name="ConstructSubKind"/> value: the predicate is structurally constant
    /// (<c>1=1</c>, <c>'a'='a'</c>, <c>TRUE OR …</c>) — folded from the AST's literal leaves,
    /// never from label text. Unreachable while comparisons with literal operands are excluded
    /// upstream by the tracked-column analysis.
    /// </summary>
    public const string SubKindTrivial = "trivial";

    /// <summary>
    /// <paramref name="ConstructSubKind"/> value: a count-comparison predicate whose count
    /// varies with the input and is observable with the unit's own activated parameters — the
    /// outcome records the count, not a variable-named boolean. Unreachable until every branch
    /// outcome has run-time provenance permitting a distinct-value partition.
    /// </summary>
    public const string SubKindComputedCount = "computed-count";

    /// <summary>
    /// Advisory diagnostics emitted while shaping the predicate tree — operator-precedence
    /// justifications, unresolved-comparison notes, and similar non-fatal findings.
    /// Single-role per the wire type.
    /// </summary>
    ///
    /// <remarks>
    /// <para>
    /// <b>Advisory only.</b> Diagnostics describe how the extractor recovered structure
    /// from ambiguous predicate text; they do not gate or otherwise confirm the fidelity
    /// of the branch record itself, and a row may carry zero, one, or multiple
    /// diagnostics independent of whether the predicate tree was faithfully captured.
    /// Consumers must treat their presence as informational (e.g. attribute a reviewed
    /// deviation, surface an artifact for human looking) rather than as a pipeline
    /// failure signal. The reconstructed predicate tree above remains the load-bearing
    /// record.
    /// </para>
    ///
    /// <para>
    /// The absence of a diagnostic means the documented shaping rules in force had
    /// nothing to flag for this row, on the predicate text the extractor saw. It is not
    /// a claim that the reconstructed tree is semantically faithful to the source, only
    /// that the extractor had no specific ambiguity to record.
    /// </para>
    /// </remarks>
    public IReadOnlyList<PredicateDiagnostic>? Diagnostics { get; init; }
}
