using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Assessment.Models.Etl;

namespace Snowflake.SnowConvert.Assessment.Models.Ssis;

/// <summary>
/// Represents a complete SSIS package inventory entry.
/// </summary>
public sealed record SsisPackage
{
    /// <summary>
    /// Gets the package name.
    /// </summary>
    [JsonPropertyName("name")]
    public required string Name { get; init; }

    /// <summary>
    /// Gets the full path to the package file.
    /// </summary>
    [JsonPropertyName("path")]
    public required string Path { get; init; }

    /// <summary>
    /// Gets the source technology type (e.g., "SSIS").
    /// </summary>
    [JsonPropertyName("technology")]
    public required string Technology { get; init; }

    /// <summary>
    /// Gets the connection managers defined in the package.
    /// </summary>
    [JsonPropertyName("connection_managers")]
    public IReadOnlyList<SsisComponent> ConnectionManagers { get; init; } = [];

    /// <summary>
    /// Gets the control flow components in the package.
    /// </summary>
    [JsonPropertyName("control_flow_components")]
    public IReadOnlyList<SsisComponent> ControlFlowComponents { get; init; } = [];

    /// <summary>
    /// Gets the data flow tasks in the package.
    /// </summary>
    [JsonPropertyName("data_flows")]
    public IReadOnlyList<SsisDataFlow> DataFlows { get; init; } = [];

    /// <summary>
    /// Gets the package metrics.
    /// </summary>
    [JsonPropertyName("metrics")]
    public required SsisPackageMetrics Metrics { get; init; }

    /// <summary>
    /// Gets the issue details keyed by issue type.
    /// </summary>
    [JsonPropertyName("issue_details")]
    public IReadOnlyDictionary<EtlIssueType, IReadOnlyList<EtlIssueDetail>> IssueDetails { get; init; } =
        new Dictionary<EtlIssueType, IReadOnlyList<EtlIssueDetail>>();

    /// <summary>
    /// Gets the classification flags.
    /// </summary>
    [JsonPropertyName("flags")]
    public EtlFlags Flags { get; init; } = new();

    /// <summary>
    /// Gets the AI analysis.
    /// </summary>
    [JsonPropertyName("ai_analysis")]
    public required EtlAiAnalysis AiAnalysis { get; init; }

    /// <summary>
    /// Gets the path to the side DAG file for massive packages, or null if no DAG was generated.
    /// </summary>
    [JsonPropertyName("control_flow_dag_file")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? ControlFlowDagFile { get; init; }
}
