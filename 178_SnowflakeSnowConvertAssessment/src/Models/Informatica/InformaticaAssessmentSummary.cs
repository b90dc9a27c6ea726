/*
 * Holds run-wide totals for an Informatica assessment as an immutable record whose properties map
 * to snake_case JSON keys through System.Text.Json attributes. Because its setters are init-only,
 * an object initializer or the deserializer fills it once and it does not change afterward.
 */
using Snowflake.SnowConvert.Assessment.Models;

using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Informatica;

/// <summary>
/// Strongly-typed representation of the per-run Informatica assessment summary.
/// </summary>
public sealed record InformaticaAssessmentSummary
{
    /// <summary>
    /// The three required strings must be set in any initializer, and deserialization fails if
    /// their keys are missing. The integer totals are optional and read as zero when absent.
    /// </summary>
    [JsonPropertyName("generated_at")]
    public required string GeneratedAt { get; init; }

    [JsonPropertyName("technology")]
    public required string Technology { get; init; }

    [JsonPropertyName("conversion_mode")]
    public required string ConversionMode { get; init; }

    [JsonPropertyName("total_files")]
    public int TotalFiles { get; init; }

    [JsonPropertyName("total_workflows")]
    public int TotalWorkflows { get; init; }

    [JsonPropertyName("total_mappings")]
    public int TotalMappings { get; init; }

    [JsonPropertyName("total_components")]
    public int TotalComponents { get; init; }

    [JsonPropertyName("total_ewis")]
    public int TotalEwis { get; init; }

    [JsonPropertyName("total_fdms")]
    public int TotalFdms { get; init; }

    [JsonPropertyName("total_prfs")]
    public int TotalPrfs { get; init; }

    /// <summary>
    /// Both totals maps default to an empty dictionary, so a run without the key yields zero
    /// entries rather than null.
    /// </summary>
    [JsonPropertyName("status_totals")]
    public IReadOnlyDictionary<string, int> StatusTotals { get; init; } = new Dictionary<string, int>();

    [JsonPropertyName("subtype_totals")]
    public IReadOnlyDictionary<string, int> SubtypeTotals { get; init; } = new Dictionary<string, int>();

    /// <summary>
    /// A null optional string is left out of the written JSON instead of appearing as a null value.
    /// </summary>
    [JsonPropertyName("ai_summary")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? AiSummary { get; init; }

    [JsonPropertyName("review_mode")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? ReviewMode { get; init; }
}
