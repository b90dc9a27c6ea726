namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Represents an orchestrator-task that is considered disabled (this concept may not apply to all orchestrator-tasks)
/// </summary>
public interface IDisabledOrchestratorTask : IOrchestratorTask
{
    /// <summary>
    /// The wrapped task, so the disabled wrapper can still expose what it replaced.
    /// </summary>
    public IOrchestratorTask Inner { get; }
}
