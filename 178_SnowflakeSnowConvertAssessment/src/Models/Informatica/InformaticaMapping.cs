/*
 * Groups a mapping's name, path, metrics, components and DAG file reference into an immutable
 * record for JSON output.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Informatica;

/// <summary>
/// Represents a single Informatica mapping with its components.
/// </summary>
public sealed record InformaticaMapping
{
    [JsonPropertyName("name")]
    public required string Name { get; init; }

    [JsonPropertyName("full_path")]
    public required string FullPath { get; init; }

    [JsonPropertyName("metrics")]
    public required InformaticaMappingMetrics Metrics { get; init; }

    [JsonPropertyName("components")]
    public IReadOnlyList<InformaticaComponent> Components { get; init; } = [];

    [JsonPropertyName("dag_file")]
    public required string DagFile { get; init; }

    /// <summary>
    /// The flag is nullable so that an unset value is omitted from the written JSON, while true and
    /// false are written only when assigned.
    /// </summary>
    [JsonPropertyName("count_components")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public bool? CountComponents { get; init; }
}
