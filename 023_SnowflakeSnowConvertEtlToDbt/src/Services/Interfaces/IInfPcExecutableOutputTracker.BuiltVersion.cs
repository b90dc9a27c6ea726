namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Shared store for per-executable conversion snapshots produced by the InfPc pipeline
/// converters. Each direction has explicit Record/Get methods; no prefix cascade or
/// suffix matching. <see cref="GetTasksForWorkflow"/> retains the legacy workflow-prefix
/// match used by the task converter to collect per-task records for a given workflow.
/// </summary>
public interface IInfPcExecutableOutputTracker
{
    /// <summary>
    /// Each kind has its own key space, so a mapping and a mapplet with the same part name do not
    /// collide.
    /// </summary>
    void RecordMapping(string partName, InfPcExecutableConversionRecord record);
    void RecordMapplet(string partName, InfPcExecutableConversionRecord record);
    void RecordWorklet(string partName, InfPcExecutableConversionRecord record);
    /// <summary>
    /// Tasks are keyed by workflow file path and task name so GetTasksForWorkflow can collect them
    /// per workflow.
    /// </summary>
    void RecordTask(string workflowFilePath, string taskName, InfPcExecutableConversionRecord record);

    InfPcExecutableConversionRecord? GetMapping(string partName);
    InfPcExecutableConversionRecord? GetMapplet(string partName);
    InfPcExecutableConversionRecord? GetWorklet(string partName);
    /// <summary>
    /// Returns a mutable dictionary of task records for the workflow.
    /// </summary>
    Dictionary<string, InfPcExecutableConversionRecord> GetTasksForWorkflow(string workflowFilePath);
}
