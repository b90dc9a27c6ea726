namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Represents an orchestrator-task, an orchestrator-task commonly represents a capability of the orchestrator.
/// e.g.: a data integration service would offer a task called sqlTask that executes a sql statement.
/// </summary>
public interface IOrchestratorTask
{
    /// <summary>
    /// TaskType is what translators are matched on; PlatformTaskType keeps the source platform's
    /// own type name.
    /// </summary>
    string TaskType { get; }
    /// <summary>
    /// Name serves as a container key and in file names, so it has to stay filename-safe.
    /// </summary>
    string Name { get; }
    string PlatformTaskType { get; }
    string FullName { get; }

    /// <summary>
    /// Human-readable, identifier-based label for this task instance,
    /// used as the runtime <c>JOB_NAME</c> / <c>TASK_GROUP_NAME</c> / call-statement error label.
    /// </summary>
    string DdlIdentifierName { get; }
}
