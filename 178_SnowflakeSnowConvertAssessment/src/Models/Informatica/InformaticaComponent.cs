/*
 * Describes one extracted component as an immutable record serialized to snake_case JSON. It
 * carries the component's classification, status text, issue counts and the list of issues found
 * for it.
 */
using System.Text.Json.Serialization;

using Snowflake.SnowConvert.Assessment.Models.Etl;

namespace Snowflake.SnowConvert.Assessment.Models.Informatica;

/// <summary>
/// Represents a single ETL component extracted from an Informatica PowerCenter XML file.
/// </summary>
public sealed record InformaticaComponent
{
    /// <summary>
    /// FileName is kept in memory only: JsonIgnore drops it from output and skips it on input, so
    /// it stays empty after deserialization.
    /// </summary>
    [JsonIgnore]
    public string FileName { get; init; } = string.Empty;

    [JsonPropertyName("full_name")]
    public required string FullName { get; init; }

    [JsonPropertyName("category")]
    public required string Category { get; init; }

    [JsonPropertyName("subtype")]
    public required string SubType { get; init; }

    [JsonPropertyName("status")]
    public string Status { get; init; } = string.Empty;

    [JsonPropertyName("entry_kind")]
    public string EntryKind { get; init; } = string.Empty;

    [JsonPropertyName("additional_info")]
    public string AdditionalInfo { get; init; } = string.Empty;

    [JsonPropertyName("issue_counts")]
    public EtlComponentIssueCounts IssueCounts { get; init; } = new();

    /// <summary>
    /// Defaults to an empty list so callers can enumerate it without a null check.
    /// </summary>
    [JsonPropertyName("issues")]
    public IReadOnlyList<EtlIssue> Issues { get; init; } = [];
}
