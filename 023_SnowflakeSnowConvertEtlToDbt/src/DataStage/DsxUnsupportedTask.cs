/*
 * Stands in for a DataStage activity that has no dbt equivalent, keeping its platform type and
 * original code so the rest of the translation can go on.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// A DataStage orchestration activity that has no dbt equivalent.
/// Emitted so the translation can continue.
/// </summary>
public class DsxUnsupportedTask : OrchestratorTask, IUnsupportedOrchestratorTask
{
    private readonly string orchestratorName;

    public IReadOnlyCollection<IUnsupportedOrchestratorTask> UnsupportedNestedTasks { get; } =
        [];

    public DsxUnsupportedTask(string name, string platformTaskType, string orchestratorName, string originalTaskCode)
        : base(name)
    {
        this.orchestratorName = orchestratorName;
        PlatformTaskType = platformTaskType;
        OriginalTaskCode = originalTaskCode;
    }

    public override string PlatformTaskType { get; }

    /// <summary>
    /// FullName prefixes the task name with the orchestrator name and a dot, and the DDL identifier
    /// is formatted from that full name; the nested-task list is always empty.
    /// </summary>
    public override string FullName => orchestratorName + "." + Name;

    public override string DdlIdentifierName => SsisNameUtilities.GetFormattedSsisIdentifier(FullName);

    public string OriginalTaskCode { get; }
}
