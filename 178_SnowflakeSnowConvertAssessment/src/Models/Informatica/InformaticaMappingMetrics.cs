/*
 * Describes one mapping's aggregate metrics as an immutable record written with snake_case JSON
 * keys; conversion rates, issue counts and unsupported components are required at construction,
 * while the two summaries default to empty.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Informatica;

/// <summary>
/// Mapping-level aggregated metrics.
/// </summary>
public sealed record InformaticaMappingMetrics
{
    [JsonPropertyName("total_components")]
    public int TotalComponents { get; init; }

    [JsonPropertyName("conversion_rates")]
    public required Etl.EtlConversionRates ConversionRates { get; init; }

    /// <summary>
    /// Starts as an empty dictionary rather than null, so an unset summary serializes as an empty
    /// JSON object.
    /// </summary>
    [JsonPropertyName("status_summary")]
    public IReadOnlyDictionary<string, int> StatusSummary { get; init; } =
        new Dictionary<string, int>();

    [JsonPropertyName("subtype_summary")]
    public IReadOnlyDictionary<string, int> SubtypeSummary { get; init; } =
        new Dictionary<string, int>();

    [JsonPropertyName("issue_counts")]
    public required Etl.EtlIssueCounts IssueCounts { get; init; }

    [JsonPropertyName("not_supported_components")]
    public required Etl.EtlNotSupportedElements NotSupportedComponents { get; init; }
}
