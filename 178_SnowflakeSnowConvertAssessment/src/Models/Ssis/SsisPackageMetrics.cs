using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Assessment.Models.Etl;

namespace Snowflake.SnowConvert.Assessment.Models.Ssis;

/// <summary>
/// Represents the metrics for an SSIS package.
/// </summary>
public sealed record SsisPackageMetrics
{
    /// <summary>
    /// Gets the total number of components in the package.
    /// </summary>
    public int TotalComponents { get; init; }

    /// <summary>
    /// Gets the total number of connection managers in the package.
    /// </summary>
    [JsonPropertyName("total_connection_managers")]
    public int ConnectionManagers { get; init; }

    /// <summary>
    /// Gets the total number of control flow components in the package.
    /// </summary>
    [JsonPropertyName("total_control_flow_components")]
    public int ControlFlowComponents { get; init; }

    /// <summary>
    /// Gets the total number of data flow tasks in the package.
    /// </summary>
    [JsonPropertyName("total_data_flows")]
    public int DataFlows { get; init; }

    /// <summary>
    /// Gets the total number of data flow components across all data flow tasks.
    /// </summary>
    [JsonPropertyName("total_data_flow_components")]
    public int DataFlowComponents { get; init; }

    /// <summary>
    /// Gets the conversion rates for the package.
    /// </summary>
    public required EtlConversionRates ConversionRates { get; init; }

    /// <summary>
    /// Gets the status summary mapping status values to their counts.
    /// </summary>
    public IReadOnlyDictionary<string, int> StatusSummary { get; init; } =
        new Dictionary<string, int>(StringComparer.Ordinal);

    /// <summary>
    /// Gets the subtype summary mapping component subtypes to their counts.
    /// </summary>
    public IReadOnlyDictionary<string, int> SubtypeSummary { get; init; } =
        new Dictionary<string, int>(StringComparer.Ordinal);

    /// <summary>
    /// Gets the issue counts for the package.
    /// </summary>
    public required EtlIssueCounts IssueCounts { get; init; }

    /// <summary>
    /// Gets the not supported elements for the package.
    /// </summary>
    public required EtlNotSupportedElements NotSupportedElements { get; init; }

    /// <summary>
    /// Gets the package complexity metrics.
    /// </summary>
    public required EtlPackageComplexity PackageComplexity { get; init; }
}
