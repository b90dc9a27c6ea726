using System.Text.Json.Serialization;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.Testing.Coverage.Models;

/// <summary>
/// The provider-independent coverage record for one measured unit.
/// </summary>
public sealed record CoverageView
{
    /// <summary>
    /// Serialized under the JSON names given here, so renaming a property does not change the file
    /// format, while changing a name string does.
    /// </summary>
    [JsonPropertyName("scope")]
    public CoverageScope Scope { get; init; }

    /// <summary>
    /// Which observation-to-node matching stage produced the metric — both
    /// the headline and the measurable set come from that stage.
    /// </summary>
    [JsonPropertyName("metric_basis")]
    public string MetricBasis => "legacy_keyed_plus_unresolved";

    /// <summary>Procedures whose wrapping subtree is non-empty at all.</summary>
    [JsonPropertyName("measurable_procedures")]
    public int MeasurableProcedures { get; init; }

    /// <summary>Measurable nodes — the denominator of the positive metric.</summary>
    [JsonPropertyName("measurable_nodes")]
    public int MeasurableNodes { get; init; }

    /// <summary>
    /// Fully covered nodes; the numerator of coverage_pct against measurable_nodes.
    /// </summary>
    [JsonPropertyName("covered_nodes")]
    public int CoveredNodes { get; init; }

    /// <summary>
    /// Counted apart from covered_nodes, so partial coverage never raises coverage_pct in this
    /// record.
    /// </summary>
    [JsonPropertyName("partial_nodes")]
    public int PartialNodes { get; init; }

    /// <summary>
    /// Nodes whose observations could not be matched, tallied separately from covered and partial.
    /// </summary>
    [JsonPropertyName("unresolved_nodes")]
    public int UnresolvedNodes { get; init; }

    /// <summary>
    /// Nodes kept out of the measurable set, reported so the denominator can be reconciled.
    /// </summary>
    [JsonPropertyName("excluded_nodes")]
    public int ExcludedNodes { get; init; }

    /// <summary>
    /// Nodes counted as removed rather than measured.
    /// </summary>
    [JsonPropertyName("removed_nodes")]
    public int RemovedNodes { get; init; }

    /// <summary>
    /// Covered nodes as a percentage of measurable nodes.
    /// </summary>
    [JsonPropertyName("coverage_pct")]
    public double CoveragePct { get; init; }

    /// <summary>The measured set itself: one joined node per live framework node.</summary>
    [JsonPropertyName("nodes")]
    public IReadOnlyList<JoinedNode> Nodes { get; init; } = Array.Empty<JoinedNode>();
}

/// <summary>
/// One measured framework node and its measured status.
/// </summary>
public sealed record JoinedNode
{
    /// <summary>Source-span node identity, the state-file key.</summary>
    [JsonPropertyName("node_id")]
    public required string NodeId { get; init; }

    /// <summary>
    /// Free-form node kind string, not an ElementKind value.
    /// </summary>
    [JsonPropertyName("node_type")]
    public required string NodeType { get; init; }

    /// <summary>
    /// The node's measured status.
    /// </summary>
    [JsonPropertyName("status")]
    public required string Status { get; init; }

    /// <summary>
    /// Raw framework state name for the node.
    /// </summary>
    [JsonPropertyName("evidence_status")]
    public string? EvidenceStatus { get; init; }

    /// <summary>
    /// Names which element failed the syntax diagnosis, where one applies.
    /// </summary>
    [JsonPropertyName("assessment_gap")]
    public string? AssessmentGap { get; init; }

    /// <summary>
    /// The stored source fingerprint's canonicalization method, where one applies.
    /// </summary>
    [JsonPropertyName("matching_method")]
    public string? MatchingMethod { get; init; }

    /// <summary>The framework state-file key — may carry segment-span tails and ctexpr suffixes.</summary>
    [JsonPropertyName("predicate")]
    public string? Predicate { get; init; }

    /// <summary>How the observation matched the node: a NodeMatchKind name, or a synthetic provenance tag.</summary>
    [JsonPropertyName("matched_by")]
    public string? MatchedBy { get; init; }

    /// <summary>
    /// Null for a node with no parent in the measured set.
    /// </summary>
    [JsonPropertyName("parent_id")]
    public string? ParentId { get; init; }

    /// <summary>
    /// Non-nullable here, unlike CoverageStatement.Depth, so an absent value reads as zero.
    /// </summary>
    [JsonPropertyName("depth")]
    public int Depth { get; init; }

    /// <summary>
    /// Line range of the node's source span; line_end is expected to be at least line_start.
    /// </summary>
    [JsonPropertyName("line_start")]
    public int LineStart { get; init; }

    [JsonPropertyName("line_end")]
    public int LineEnd { get; init; }

    /// <summary>Composite node metrics: distinct associations observed.</summary>
    [JsonPropertyName("targets_observed")]
    public int? TargetsObserved { get; init; }

    /// <summary>Composite node metrics: the node's declared association target count.</summary>
    [JsonPropertyName("targets_total")]
    public int? TargetsTotal { get; init; }
}

/// <summary>Rollup of a view build.</summary>
public sealed record InventoryBuildOutcome
{
    /// <summary>
    /// Entries considered by the build; Written plus the failed ids need not equal it.
    /// </summary>
    public required int TotalEntries { get; init; }

    /// <summary>Entries that were written.</summary>
    public required int Written { get; init; }

    /// <summary>Unit ids whose coverage could not be produced.</summary>
    public required IReadOnlyList<string> FailedIds { get; init; }
}

/// <summary>
/// Mapping from the model's root ElementKind to the root-kind vocabulary
/// of the reports and the committed inventories.
/// </summary>
internal static class LeafKindMap
{
    /// <summary>
    /// The kind a node declares: a referencing element's, or the kind an ANSI DML statement declares
    /// (<c>GetElementKind</c>) without taking that role; null for a node that declares none.
    /// </summary>
    public static ElementKind? KindOf(Zenletia.Common.AST.ICompound node) => node switch
    {
        ISqlReferencingElement element => element.GetElementKind(),
        SqlInsertStatement insert => insert.GetElementKind(),
        SqlUpdateStatement update => update.GetElementKind(),
        SqlDelete delete => delete.GetElementKind(),
        _ => null,
    };

    /// <summary>
    /// Returns null for any kind outside this table, so callers must choose their own fallback, as
    /// ClassifyWithCte does with DQL_SELECT.
    /// </summary>
    public static string? Map(ElementKind kind) => kind switch
    {
        ElementKind.Insert => "DML_INSERT",
        ElementKind.Update => "DML_UPDATE",
        ElementKind.Delete => "DML_DELETE",
        ElementKind.Merge => "DML_MERGE",
        ElementKind.Throw => "THROW",
        ElementKind.Raiserror => "RAISERROR",
        ElementKind.DropTable => "DDL_DROP_TABLE",
        ElementKind.CreateTable => "DDL_CREATE_TABLE",
        ElementKind.CreateIndex => "DDL_CREATE_INDEX",
        ElementKind.AlterTable => "DDL_ALTER_TABLE",
        ElementKind.TruncateTable => "DDL_TRUNCATE",
        _ => null,
    };

    /// <summary>
    /// Map a statement wrapped in SqlWithCte by its inner statement's kind;
    /// anything that does not map is treated as a plain select.
    /// </summary>
    public static string ClassifyWithCte(SqlWithCte cte)
        => cte.Statement is Zenletia.Common.AST.ICompound statement && KindOf(statement) is { } kind
            ? Map(kind) ?? "DQL_SELECT"
            : "DQL_SELECT";
}
