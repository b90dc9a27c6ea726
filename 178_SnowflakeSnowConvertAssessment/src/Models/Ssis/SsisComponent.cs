using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Assessment.Models.Etl;

namespace Snowflake.SnowConvert.Assessment.Models.Ssis;

/// <summary>
/// Represents an SSIS component (task or container) found in a DTSX package.
/// </summary>
public sealed record SsisComponent
{
    /// <summary>
    /// Kept for in-memory use only and never written to JSON; defaults to empty rather than null
    /// when no file is set.
    /// </summary>
    [JsonIgnore]
    public string FileName { get; init; } = string.Empty;

    [JsonPropertyName("full_name")]
    public required string FullName { get; init; }

    [JsonPropertyName("category")]
    public required string Category { get; init; }

    [JsonPropertyName("subtype")]
    public required string SubType { get; init; }

    /// <summary>
    /// Unlike SqlTaskDetails, this has no WhenWritingNull condition, so a missing status is written
    /// as an explicit null.
    /// </summary>
    [JsonPropertyName("status")]
    public string? Status { get; init; }

    [JsonPropertyName("entry_kind")]
    public string? EntryKind { get; init; }

    /// <summary>
    /// Never written to JSON, so it cannot be read back from a serialized report.
    /// </summary>
    [JsonIgnore]
    public string? CreationName { get; init; }

    [JsonPropertyName("additional_info")]
    public string? AdditionalInfo { get; init; }

    [JsonPropertyName("issue_counts")]
    public required EtlComponentIssueCounts IssueCounts { get; init; }

    /// <summary>
    /// Defaults to an empty list so the JSON holds [] rather than null when there are no issues.
    /// </summary>
    [JsonPropertyName("issues")]
    public IReadOnlyList<EtlIssue> Issues { get; init; } = [];

    /// <summary>
    /// Gets SQL Task-specific details when this component is an Execute SQL Task.
    /// </summary>
    [JsonPropertyName("sql_task_details")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public SsisSqlTaskDetails? SqlTaskDetails { get; init; }
}
