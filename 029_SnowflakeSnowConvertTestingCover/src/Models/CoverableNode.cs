using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testing.Coverage.Models;

/// <summary>
/// A single coverage node inside a procedure's inventory — one SQL statement or
/// session-execution line the conversion suite could have covered. Source coordinates are
/// 1-based and inclusive on both ends.
/// </summary>
/// <remarks>
/// <see cref="NodeType"/> is one of the values on <see cref="CoverageNodeType"/>.
/// </remarks>
public sealed record CoverableNode
{
    /// <summary>
    /// Stable identifier of the node within the inventory.
    /// </summary>
    [JsonPropertyName("id")]
    public required string Id { get; init; }

    /// <summary>One of the <see cref="CoverageNodeType"/> constants.</summary>
    [JsonPropertyName("node_type")]
    public required string NodeType { get; init; }

    /// <summary>Id of the immediately enclosing coverable node, or <c>null</c> for the procedure root.</summary>
    [JsonPropertyName("parent_id")]
    public string? ParentId { get; init; }

    /// <summary>Number of coverable ancestors between this node and the procedure root (root = 0).</summary>
    [JsonPropertyName("depth")]
    public required int Depth { get; init; }

    /// <summary>1-based line of the node's first character.</summary>
    [JsonPropertyName("start_line")]
    public required int StartLine { get; init; }

    /// <summary>1-based column of the node's first character.</summary>
    [JsonPropertyName("start_column")]
    public required int StartColumn { get; init; }

    /// <summary>1-based line of the node's last character (inclusive).</summary>
    [JsonPropertyName("end_line")]
    public required int EndLine { get; init; }

    /// <summary>1-based column of the node's last character (inclusive).</summary>
    [JsonPropertyName("end_column")]
    public required int EndColumn { get; init; }

    /// <summary>
    /// Logic predicates for conditions and loop headers. Null for plain statements.
    /// </summary>
    [JsonPropertyName("predicate")]
    public string? Predicate { get; init; }

    /// <summary>
    /// Target tables this statement could have been expected to convert.
    /// </summary>
    [JsonPropertyName("target_tables")]
    public required IReadOnlyList<string> TargetTables { get; init; }

    /// <summary>The node's own source slice. Null for synthetic wrapper (grouping) nodes.</summary>
    [JsonPropertyName("source_text")]
    public string? SourceText { get; init; }

    /// <summary>
    /// The transpiled form this node matched, or <c>null</c> when none was recognized.
    /// </summary>
    [JsonPropertyName("transpiled_pattern")]
    public string? TranspiledPattern { get; init; }

    /// <summary>
    /// Confidence of the match to a target. Null for synthetic wrappers or unmatched nodes.
    /// </summary>
    [JsonPropertyName("alignment_confidence")]
    public string? AlignmentConfidence { get; init; }

    /// <summary>
    /// How this node was matched to a target. Null for synthetic wrappers or unmatched nodes.
    /// </summary>
    [JsonPropertyName("matching_method")]
    public string? MatchingMethod { get; init; }

    /// <summary>
    /// Number of target occurrences this node covered, counting repeated keys.
    /// Null when the coverage pass didn't enrich the node.
    /// </summary>
    [JsonPropertyName("target_occurrences")]
    public int? TargetOccurrences { get; init; }

    /// <summary>
    /// Set on nodes that live in a procedure whose parser failed.
    /// </summary>
    [JsonPropertyName("parse_failed")]
    public bool? ParseFailed { get; init; }

    /// <summary>
    /// Match key of a representative target occurrence. Agrees with
    /// <see cref="MatchKeys"/>'s first element when that is populated.
    /// </summary>
    [JsonPropertyName("match_key")]
    public string? MatchKey { get; init; }

    /// <summary>
    /// Collection-form match keys, populated only when the node has more than one
    /// distinct match key. Null otherwise.
    /// </summary>
    [JsonPropertyName("match_keys")]
    public IReadOnlyList<string>? MatchKeys { get; init; }

    /// <summary>
    /// How many of this node's emissions could not be aligned to any target.
    /// Null for synthetic wrappers or fully aligned nodes.
    /// </summary>
    [JsonPropertyName("unaligned_targets")]
    public int? UnalignedTargets { get; init; }

    /// <summary>Convenience accessor returning the effective match-key set (single-emitter or fan-out).</summary>
    [JsonIgnore]
    public IReadOnlyList<string> AllMatchKeys => MatchKeys ?? (MatchKey is null ? Array.Empty<string>() : [MatchKey]);

    /// <summary>
    /// Returns a fanned-out copy: the distinct <paramref name="keys"/> become the node's match keys,
    /// with <see cref="MatchKey"/> set to the first and <see cref="TargetOccurrences"/> set
    /// to the key count.
    /// </summary>
    public CoverableNode WithMatchKeys(IReadOnlyList<string> keys)
    {
        // An empty list is rejected because the first distinct key becomes MatchKey.
        ArgumentOutOfRangeException.ThrowIfZero(keys.Count);
        // Ordinal distinct keeps first-seen order, so the first distinct key is also the first
        // input key.
        var distinct = keys.Distinct(StringComparer.Ordinal).ToList();
        // TargetOccurrences counts duplicates: keys ["a","b","a"] give MatchKey "a", MatchKeys
        // ["a","b"] and TargetOccurrences 3; keys ["a","a"] give MatchKey "a", MatchKeys null and
        // TargetOccurrences 2.
        return this with
        {
            MatchKey = distinct[0],
            MatchKeys = distinct.Count > 1 ? distinct : null,
            TargetOccurrences = keys.Count,
        };
    }
}
