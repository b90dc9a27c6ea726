/*
 * Serializable record describing one debug row: a procedure and its query text, a match key with
 * an optional canonical signature, the matched and converted node ids, and an attribution with an
 * optional attributed_to name. JsonPropertyName fixes each snake_case output key.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testing.Coverage.Models;

public sealed record CoverageDebugRow
{
    /// <summary>
    /// Attribution itself is a plain string, so nothing limits it to these two constants.
    /// </summary>
    public const string OwnAttribution = "own";
    public const string CalleeAttribution = "callee";

    [JsonPropertyName("procedure")]
    public required string Procedure { get; init; }

    [JsonPropertyName("query_text")]
    public required string QueryText { get; init; }

    [JsonPropertyName("match_key")]
    public required string MatchKey { get; init; }

    [JsonPropertyName("canonical_signature")]
    public string? CanonicalSignature { get; init; }

    [JsonPropertyName("matched_node_ids")]
    public required IReadOnlyList<string> MatchedNodeIds { get; init; }

    [JsonPropertyName("converted_node_ids")]
    public required IReadOnlyList<string> ConvertedNodeIds { get; init; }

    [JsonPropertyName("attribution")]
    public required string Attribution { get; init; }

    [JsonPropertyName("attributed_to")]
    public string? AttributedTo { get; init; }
}
