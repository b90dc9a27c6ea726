/*
 * Holds the metrics of one Informatica workflow assessment as an immutable record whose JSON
 * property names are snake_case. Conversion rates, issue counts, unsupported elements and
 * complexity reuse the shared ETL model records, so their JSON shape matches other ETL platforms.
 * Four of those members are required, so an object initializer must set them, while the two
 * summary dictionaries default to empty.
 */
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Assessment.Models.Etl;

namespace Snowflake.SnowConvert.Assessment.Models.Informatica;

/// <summary>
/// Metrics for an Informatica workflow assessment run.
/// </summary>
public sealed record InformaticaWorkflowMetrics
{
    [JsonPropertyName("total_components")]
    public int TotalComponents { get; init; }

    [JsonPropertyName("total_source_definitions")]
    public int TotalSourceDefinitions { get; init; }

    [JsonPropertyName("total_target_definitions")]
    public int TotalTargetDefinitions { get; init; }

    [JsonPropertyName("total_workflow_tasks")]
    public int TotalWorkflowTasks { get; init; }

    [JsonPropertyName("total_mapping_components")]
    public int TotalMappingComponents { get; init; }

    [JsonPropertyName("total_mappings")]
    public int TotalMappings { get; init; }

    /// <summary>
    /// The rates are doubles in the nested record, which declares no JSON names, so its properties
    /// keep their C# names.
    /// </summary>
    [JsonPropertyName("conversion_rates")]
    public required EtlConversionRates ConversionRates { get; init; }

    /// <summary>Counts per conversion status.</summary>
    [JsonPropertyName("status_summary")]
    public IReadOnlyDictionary<string, int> StatusSummary { get; init; } =
        new Dictionary<string, int>();

    /// <summary>Counts per subtype.</summary>
    [JsonPropertyName("subtype_summary")]
    public IReadOnlyDictionary<string, int> SubtypeSummary { get; init; } =
        new Dictionary<string, int>();

    [JsonPropertyName("issue_counts")]
    public required EtlIssueCounts IssueCounts { get; init; }

    [JsonPropertyName("not_supported_elements")]
    public required EtlNotSupportedElements NotSupportedElements { get; init; }

    /// <summary>
    /// Workflow complexity reuses the package complexity record, including its script flag and
    /// connection manager count.
    /// </summary>
    [JsonPropertyName("workflow_complexity")]
    public required EtlPackageComplexity WorkflowComplexity { get; init; }
}
