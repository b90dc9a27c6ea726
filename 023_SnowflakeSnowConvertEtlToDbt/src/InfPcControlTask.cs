namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Strongly typed PowerCenter Control task metadata.
/// </summary>
public class InfPcControlTask : InfPcOrchestratorTask
{
    /// <summary>
    /// Creates an enriched Control task.
    /// </summary>
    /// <param name="name">Task instance name.</param>
    /// <param name="folderName">Owning folder name.</param>
    /// <param name="orchestratorName">The workflow this task belongs to.</param>
    /// <param name="controlOption">Raw control option from <c>TASKXML</c>.</param>
    /// <param name="failParentIfInstanceFails">Whether the task requests parent failure.</param>
    /// <param name="insideWorklet">Marks a Control task that lives inside a worklet body, where graph-failure requests are dropped before the assessment boundary.</param>
    public InfPcControlTask(
        string name,
        string folderName,
        string orchestratorName,
        string controlOption,
        bool failParentIfInstanceFails,
        bool insideWorklet)
        : base(name, folderName, orchestratorName)
    {
        // The control option keeps its raw text. RequestsGraphFailure compares it
        // case-insensitively, so "FAIL PARENT" counts the same as "Fail parent".
        ControlOption = controlOption;
        FailParentIfInstanceFails = failParentIfInstanceFails;
        InsideWorklet = insideWorklet;
    }

    /// <summary>Raw PowerCenter task type used on the assessment boundary.</summary>
    public override string PlatformTaskType => "Control";

    /// <summary>
    /// Control action requested by the task.
    /// </summary>
    public string ControlOption { get; }

    /// <summary>
    /// Whether the control task requested parent/workflow failure when the target instance fails.
    /// </summary>
    public bool FailParentIfInstanceFails { get; }

    /// <summary>
    /// True when this Control task is declared inside a worklet body (i.e. the generated stored procedure
    /// is an inlined <c>CALL</c>). Graph-failure control options situated here cannot propagate through
    /// an inlined <c>CALL</c>, so <see cref="RequestsGraphFailure"/> returns <c>false</c>.
    /// </summary>
    public bool InsideWorklet { get; }

    /// <summary>
    /// True when this Control task actually requests a graph/workflow failure: the control option is
    /// <c>Fail parent</c>, or <c>Fail me</c> together with <see cref="FailParentIfInstanceFails"/>, and
    /// the task is not declared inside a worklet body.
    /// </summary>
    public bool RequestsGraphFailure =>
        !InsideWorklet &&
        (string.Equals(ControlOption, "Fail parent", StringComparison.OrdinalIgnoreCase) ||
         (string.Equals(ControlOption, "Fail me", StringComparison.OrdinalIgnoreCase)
          && FailParentIfInstanceFails));
}
