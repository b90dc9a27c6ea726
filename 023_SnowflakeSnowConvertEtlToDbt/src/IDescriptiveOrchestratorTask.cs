namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Represents an orchestrator-task whose runtime identity differs from its filename-safe <see cref="IOrchestratorTask.Name"/>.
/// Used to preserve the human-readable description that the orchestrator surfaces as
/// <c>JOB_NAME</c> / <c>TASK_GROUP_NAME</c> / call-statement errors, while keeping the sanitized
/// name as the container key.
/// </summary>
public interface IDescriptiveOrchestratorTask
{
    /// <summary>
    /// Text shown at run time, kept apart from Name, which has to stay filename-safe.
    /// </summary>
    string Description { get; }
}
