using System.Collections.Generic;
using System;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
///     Placeholder task instance for a Task Type category that isn't
///     modelled yet.
/// </summary>
public class InfPcUnsupportedTask(
    string name,
    string platformTaskType,
    string folderName,
    string originalTaskCode,
    string orchestratorName = "") : InfPcOrchestratorTask(name, folderName, orchestratorName), IUnsupportedOrchestratorTask
{
    /// <summary>
    /// Echoes the category read from the source, since no modelled class exists for it.
    /// </summary>
    public override string PlatformTaskType { get; } = platformTaskType;

    /// <summary>
    /// Keeps the raw task definition so it can be reported or emitted unchanged.
    /// </summary>
    public string OriginalTaskCode { get; } = originalTaskCode;

    /// <summary>
    /// Always empty: this task is a leaf and holds no nested unsupported tasks.
    /// </summary>
    public IReadOnlyCollection<IUnsupportedOrchestratorTask> UnsupportedNestedTasks { get; } = Array.Empty<IUnsupportedOrchestratorTask>();
}
