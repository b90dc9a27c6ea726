using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Represents a PowerCenter Assignment Task that groups one or more inline assignments
/// (each targeting a mapping variable with an SQL-like expression).
/// </summary>
public class InfPcAssignmentTask : InfPcOrchestratorTask
{
    /// <summary>
    /// Creates a new <see cref="InfPcAssignmentTask"/>.
    /// </summary>
    /// <param name="name">Display name of the assignment task.</param>
    /// <param name="folderName">Repository folder that contains this task.</param>
    /// <param name="orchestratorName">The workflow this task belongs to.</param>
    /// <param name="assignments">The preprocessed inline assignments in execution order.</param>
    public InfPcAssignmentTask(
        string name,
        string folderName,
        string orchestratorName,
        IReadOnlyList<AssignmentEntry> assignments)
        : base(name, folderName, orchestratorName)
    {
        // The list is stored as given and never reordered. ExecOrder on each entry carries the
        // intended order.
        Assignments = assignments;
    }

    /// <summary>Raw PowerCenter task type used on the assessment boundary.</summary>
    public override string PlatformTaskType => "ASSIGNMENT";

    /// <summary>
    /// The preprocessed assignments in execution order.
    /// </summary>
    public IReadOnlyList<AssignmentEntry> Assignments { get; }

    /// <summary>
    /// Typed variable references parsed from assignment expressions.
    /// </summary>
    public IReadOnlyList<EtlVariableReference> InputVariableReferences { get; init; } = Array.Empty<EtlVariableReference>();

    /// <summary>
    /// Assignment targets materialized into DAG state once the task runs.
    /// </summary>
    public IReadOnlyList<EtlVariableDefinition> OutputVariables { get; init; } = Array.Empty<EtlVariableDefinition>();

    /// <summary>
    /// A single preprocessed assignment entry.
    /// </summary>
    /// <param name="TargetVariableName">The normalized mapping variable name (e.g., <c>$$WF_COUNT</c>).</param>
    /// <param name="Expression">The preprocessed SQL expression to evaluate.</param>
    /// <param name="ExecOrder">Zero-based execution order within the task.</param>
    public record AssignmentEntry(
        string TargetVariableName,
        string Expression,
        int ExecOrder);
}
