/*
 * Per-data-flow metrics record: component total, conversion rates, status and subtype tallies,
 * issue counts and unsupported components; only the unsupported components carry an explicit JSON
 * name.
 */
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Assessment.Models.Etl;

namespace Snowflake.SnowConvert.Assessment.Models.Ssis;

/// <summary>
/// Represents metrics for a data flow task within an SSIS package.
/// </summary>
public sealed record SsisDataFlowMetrics
{
    public int TotalComponents { get; init; }

    public required EtlConversionRates ConversionRates { get; init; }

    /// <summary>
    /// Defaults to an empty ordinal-keyed map, so statuses differing only in case count separately.
    /// </summary>
    public IReadOnlyDictionary<string, int> StatusSummary { get; init; } =
        new Dictionary<string, int>(StringComparer.Ordinal);

    /// <summary>
    /// Defaults to an empty ordinal-keyed map, like StatusSummary.
    /// </summary>
    public IReadOnlyDictionary<string, int> SubtypeSummary { get; init; } =
        new Dictionary<string, int>(StringComparer.Ordinal);

    public required EtlIssueCounts IssueCounts { get; init; }

    [JsonPropertyName("not_supported_components")]
    public required EtlNotSupportedElements NotSupportedComponents { get; init; }
}
