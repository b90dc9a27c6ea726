using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testing.Coverage.Models;

/// <summary>
/// One statement of a coverage statements file, keyed by its exact "text".
/// </summary>
public sealed record CoverageStatement
{
    /// <summary>
    /// Text is the key, so two statements differing only in whitespace or case are separate
    /// entries.
    /// </summary>
    [JsonPropertyName("text")]
    public required string Text { get; init; }

    [JsonPropertyName("count")]
    public int Count { get; init; }

    [JsonPropertyName("query_id")]
    public string? QueryId { get; init; }

    [JsonPropertyName("parent_query_id")]
    public string? ParentQueryId { get; init; }

    /// <summary>
    /// Nullable so a missing depth stays distinct from a top-level depth of zero.
    /// </summary>
    [JsonPropertyName("depth")]
    public int? Depth { get; init; }
}
