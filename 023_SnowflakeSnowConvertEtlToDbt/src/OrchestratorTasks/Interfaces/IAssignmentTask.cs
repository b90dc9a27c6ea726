namespace Snowflake.SnowConvert.EtlToDbt.OrchestratorTasks.Interfaces;

/// <summary>
/// An orchestrator task defined by a single assignment expression.
/// </summary>
public interface IAssignmentTask : IOrchestratorTask
{
    /// <summary>
    /// The single assignment the task performs, held as text.
    /// </summary>
    string Expression { get; }
}
