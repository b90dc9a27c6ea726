using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Informatica;

/// <summary>
/// Top-level model for a parsed Informatica PowerCenter workflow assessment.
/// A workflow can contain one or more mappings and a list of workflow tasks.
/// </summary>
public sealed record InformaticaWorkflow
{
    [JsonPropertyName("name")]
    public required string Name { get; init; }

    [JsonPropertyName("path")]
    public required string Path { get; init; }

    [JsonPropertyName("technology")]
    public required string Technology { get; init; }

    [JsonPropertyName("kind")]
    public required string Kind { get; init; }

    /// <summary>
    /// Required, so every workflow carries a flags object even when both flags are false.
    /// </summary>
    [JsonPropertyName("flags")]
    public required InformaticaFlags Flags { get; init; }

    [JsonPropertyName("metrics")]
    public required InformaticaWorkflowMetrics Metrics { get; init; }

    /// <summary>
    /// Keys are EtlIssueType values; without a converter System.Text.Json writes enum dictionary
    /// keys by their member names. Empty by default, never null unless set so.
    /// </summary>
    [JsonPropertyName("issue_details")]
    public IReadOnlyDictionary<Etl.EtlIssueType, IReadOnlyList<Etl.EtlIssueDetail>> IssueDetails { get; init; } =
        new Dictionary<Etl.EtlIssueType, IReadOnlyList<Etl.EtlIssueDetail>>();

    /// <summary>
    /// SOURCE definitions declared in the workflow.
    /// </summary>
    [JsonPropertyName("source_definitions")]
    public IReadOnlyList<InformaticaComponent> SourceDefinitions { get; init; } =
        System.Array.Empty<InformaticaComponent>();

    /// <summary>
    /// TARGET definitions declared in the workflow.
    /// </summary>
    [JsonPropertyName("target_definitions")]
    public IReadOnlyList<InformaticaComponent> TargetDefinitions { get; init; } =
        System.Array.Empty<InformaticaComponent>();

    /// <summary>
    /// Workflow-level tasks.
    /// </summary>
    [JsonPropertyName("workflow_tasks")]
    public IReadOnlyList<InformaticaComponent> WorkflowTasks { get; init; } =
        System.Array.Empty<InformaticaComponent>();

    /// <summary>
    /// All mappings declared in this workflow.
    /// </summary>
    [JsonPropertyName("mappings")]
    public IReadOnlyList<InformaticaMapping> Mappings { get; init; } =
        System.Array.Empty<InformaticaMapping>();

    /// <summary>
    /// Omitted from the JSON when null, so a workflow without a DAG file emits no key at all.
    /// </summary>
    [JsonPropertyName("workflow_dag_file")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? WorkflowDagFile { get; init; }

    /// <summary>
    /// Present only when AI analysis was run; a null value is dropped from the output rather than
    /// written as null.
    /// </summary>
    [JsonPropertyName("ai_analysis")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public Etl.EtlAiAnalysis? AiAnalysis { get; init; }
}
