using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.SqlDynamic;

/// <summary>
/// Companion file references. RegistryDir is always passed via CLI options.
/// Others are populated by discovery for standalone dynamic analysis.
/// </summary>
public sealed record DynamicSqlAnalysisFiles
{
    /// <summary>
    /// RegistryDir has no default and no null-skip, so an unset value is written as null rather
    /// than omitted.
    /// </summary>
    [JsonPropertyName("registryDir")]
    public string RegistryDir { get; init; }

    /// <summary>
    /// The optional paths below are left out of the JSON entirely when null, so readers must treat
    /// a missing key as absent.
    /// </summary>
    [JsonPropertyName("issuesCsv")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? IssuesCsv { get; init; }

    [JsonPropertyName("topLevelCodeUnitsCsv")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? TopLevelCodeUnitsCsv { get; init; }

    /// <summary>
    /// SSC output root (contains Reports/, etc.). Populated from CLI SourceSscOutput.
    /// </summary>
    [JsonPropertyName("sourceDir")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? SourceDir { get; init; }
}
