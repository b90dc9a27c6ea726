using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Dbt;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Failure-handler task emitted for a DS ExceptionHandler stage. Routed to after its handled
/// stages reach a terminal state.
/// </summary>
public class DsxExceptionHandlerTask : OrchestratorTask
{
    /// <param name="name">Task name.</param>
    /// <param name="orchestratorName">Orchestrator name.</param>
    /// <param name="handledStageIds">Stage identifiers handled by this ExceptionHandler.</param>
    /// <param name="routeTasks">
    /// Route tasks whose linker failureMode determines the required handled-stage terminal states.
    /// </param>
    public DsxExceptionHandlerTask(
        string name,
        string orchestratorName,
        IReadOnlyList<string> handledStageIds,
        IReadOnlyList<IOrchestratorTask> routeTasks)
        : base(name)
    {
        // The handled stage ids and route tasks are kept as passed, not copied, so later changes
        // to those lists are visible here.
        OrchestratorName = orchestratorName;
        HandledStageIds = handledStageIds;
        RouteTasks = routeTasks;
    }

    public string OrchestratorName { get; }

    public IReadOnlyList<string> HandledStageIds { get; }

    public IReadOnlyList<IOrchestratorTask> RouteTasks { get; }

    /// <summary>
    /// Fixed DS type string, unlike sequencer and unsupported tasks, which take theirs from the
    /// caller.
    /// </summary>
    public override string PlatformTaskType => "CExceptionHandler";

    /// <summary>
    /// Prefixing with the orchestrator name keeps handler names unique across orchestrators; the
    /// DDL identifier below is formatted from this full name.
    /// </summary>
    public override string FullName => OrchestratorName + "." + Name;

    public override string DdlIdentifierName => SsisNameUtilities.GetFormattedSsisIdentifier(FullName);
}
