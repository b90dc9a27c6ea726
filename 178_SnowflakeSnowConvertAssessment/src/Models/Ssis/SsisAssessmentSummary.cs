/*
 * Holds the aggregate SSIS assessment counts for JSON output. JsonPropertyName sets human-readable
 * keys, some with spaces, in place of the property names, so renaming a property leaves the JSON
 * unchanged.
 */
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Assessment.Models.Etl;

namespace Snowflake.SnowConvert.Assessment.Models.Ssis;

public sealed record SsisAssessmentSummary
{
    [JsonPropertyName("packages")]
    public int TotalPackages { get; init; }

    [JsonPropertyName("total components")]
    public int TotalComponents { get; init; }

    [JsonPropertyName("connection managers")]
    public int ConnectionManagers { get; init; }

    [JsonPropertyName("control flow components")]
    public int ControlFlowComponents { get; init; }

    [JsonPropertyName("data flows")]
    public int DataFlows { get; init; }

    [JsonPropertyName("data flow components")]
    public int DataFlowComponents { get; init; }

    [JsonPropertyName("EWIs")]
    public int Ewis { get; init; }

    [JsonPropertyName("FDMs")]
    public int Fdms { get; init; }

    [JsonPropertyName("PRFs")]
    public int Prfs { get; init; }

    /// <summary>
    /// The default empty map compares keys ordinally, so EWI codes differing only in case count
    /// separately.
    /// </summary>
    [JsonPropertyName("EWI distribution")]
    public IReadOnlyDictionary<string, int> EwiDistribution { get; init; } =
        new Dictionary<string, int>(StringComparer.Ordinal);

    /// <summary>
    /// Required, so every summary must be built with an explicit not-supported-elements object.
    /// </summary>
    [JsonPropertyName("not supported elements")]
    public required EtlNotSupportedElements NotSupportedElements { get; init; }

    /// <summary>
    /// Defaults to an empty string rather than null, so the null-skipping rule on review_mode never
    /// applies here.
    /// </summary>
    [JsonPropertyName("ai_summary")]
    public string AiSummary { get; init; } = string.Empty;

    /// <summary>
    /// Review mode used for this assessment. Omitted from the JSON when null.
    /// </summary>
    [JsonPropertyName("review_mode")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? ReviewMode { get; init; }
}
