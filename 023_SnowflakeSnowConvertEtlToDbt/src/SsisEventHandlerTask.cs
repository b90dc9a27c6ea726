// Written for this build from its callers (SsisEventHandlerHelper, the event handler translators and
// SsisOnErrorHandlerWrapper); the first commit does not hold this class. Only the members they call are here.
using System.Collections.Generic;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// An SSIS event handler (OnError, OnPreExecute ...) of a task or package; its body is walked as an orchestrator.
/// </summary>
public class SsisEventHandlerTask : SsisOrchestratorTask, IEtlOrchestrator
{
    private readonly SsisEventHandlerOrchestrator orchestrator;

    public SsisEventHandlerTask(string name, string refId, string eventType, SsisEventHandlerOrchestrator orchestrator,
        IReadOnlyDictionary<string, string> propertyExpressions, IReadOnlyDictionary<string, string> variables,
        string packageName, bool isDisabled)
        : base(name, refId, [], propertyExpressions, variables, packageName)
    {
        EventType = eventType;
        this.orchestrator = orchestrator;
        IsDisabled = isDisabled;
    }

    public override string PlatformTaskType => "EventHandler";

    public string EventType { get; }

    public string GetName() => orchestrator.GetName();

    public string GetDescription() => orchestrator.GetDescription();

    public IEnumerable<IEtlOrchestratorTask> GetInnerTasks() => orchestrator.GetInnerTasks();

    public IEnumerable<IEtlOrchestratorTaskLink> GetLinks() => orchestrator.GetLinks();

    public IEnumerable<DtsxVariable> GetDtsxVariables() => orchestrator.GetDtsxVariables();
}
