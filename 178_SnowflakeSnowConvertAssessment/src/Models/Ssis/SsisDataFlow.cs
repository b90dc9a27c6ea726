using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Ssis;

/// <summary>
/// Represents a data flow task within an SSIS package with its components and metrics.
/// </summary>
public sealed record SsisDataFlow
{
    /// <summary>
    /// Gets the data flow task name.
    /// </summary>
    [JsonPropertyName("name")]
    public required string Name { get; init; }

    /// <summary>
    /// Gets the full path of the data flow within the package hierarchy.
    /// </summary>
    [JsonPropertyName("full_path")]
    public required string FullPath { get; init; }

    /// <summary>
    /// Gets the list of components in this data flow.
    /// </summary>
    [JsonPropertyName("components")]
    public IReadOnlyList<SsisComponent> Components { get; init; } = [];

    /// <summary>
    /// Gets the metrics for this data flow.
    /// </summary>
    [JsonPropertyName("metrics")]
    public required SsisDataFlowMetrics Metrics { get; init; }

    /// <summary>
    /// Gets the path to the file containing the inner dataflow.
    /// </summary>
    [JsonPropertyName("dag_file")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? DagFile { get; init; }
}
