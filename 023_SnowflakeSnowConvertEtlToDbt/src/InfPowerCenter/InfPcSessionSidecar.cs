/*
 * Mutable bag of per-session settings: pre/post SQL, session, workflow, orchestrator and folder
 * names, query and write-target overrides, a table name prefix and collected override edges.
 * Properties start null or false and are set independently.
 */
namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;

public sealed class InfPcSessionSidecar
{
    public string? SessionPreSql { get; set; }

    public string? SessionPostSql { get; set; }

    public bool NeedsDynamicBinding { get; set; }

    public string? SessionName { get; set; }

    public string? WorkflowName { get; set; }

    public string? OrchestratorName { get; set; }

    public string? FolderName { get; set; }

    public string? SessionSqlQueryOverride { get; set; }

    public string? InstanceWriteTargetOverride { get; set; }

    public string? InstanceWriteTargetOverrideTable { get; set; }

    public string? InstanceWriteTargetOverrideSchema { get; set; }

    public string? TableNamePrefix { get; set; }

    public string? SessionOverrideTable { get; set; }

    public string? SessionSqlOverride { get; set; }

    /// <summary>
    /// Get-only and initialised empty, so callers add edges to this list instead of replacing it,
    /// and it is never null.
    /// </summary>
    public List<SessionOverrideEdge> SessionOverrideEdges { get; } = new List<SessionOverrideEdge>();
}
