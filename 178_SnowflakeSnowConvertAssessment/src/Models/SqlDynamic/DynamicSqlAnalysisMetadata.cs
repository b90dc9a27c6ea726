/*
 * Holds one analysis run's record for JSON: when it was generated, occurrence and code-unit
 * totals, companion file paths and an EWI catalog keyed by code.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.SqlDynamic;

/// <summary>
/// Metadata about the analysis run
/// </summary>
public sealed record DynamicSqlAnalysisMetadata
{
    [JsonPropertyName("generatedAt")]
    public DateTime GeneratedAt { get; init; }

    [JsonPropertyName("totalOccurrences")]
    public int TotalOccurrences { get; init; }

    [JsonPropertyName("totalCodeUnits")]
    public int TotalCodeUnits { get; init; }

    /// <summary>
    /// Excluded from JSON, so it is never written and stays empty after reading back.
    /// </summary>
    [JsonIgnore]
    public string FilterCode { get; init; } = string.Empty;

    [JsonPropertyName("files")]
    public DynamicSqlAnalysisFiles Files { get; init; }

    /// <summary>
    /// The default dictionary matches keys case-sensitively.
    /// </summary>
    [JsonPropertyName("ewiCatalog")]
    public IReadOnlyDictionary<string, DynamicSqlEwiCatalogEntry> EwiCatalog { get; init; }
        = new Dictionary<string, DynamicSqlEwiCatalogEntry>(StringComparer.Ordinal);
}
