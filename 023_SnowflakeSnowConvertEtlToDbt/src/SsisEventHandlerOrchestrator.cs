/*
 * Presents one SSIS event handler as an orchestrator in its own right, exposing its tasks,
 * precedence links and variables. When the handler has no reference ID, it is named after its
 * parent task and event type.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;
using Snowflake.Etl.AST;

namespace Snowflake.SnowConvert.EtlToDbt;

public class SsisEventHandlerOrchestrator : IEtlOrchestrator
{
    /// <summary>
    /// Joins the parent name and event type in the fallback name; for example, parent Pkg and event
    /// OnError give Pkg.EventHandlers[OnError].
    /// </summary>
    internal const string EventHandlerSeparator = ".EventHandlers[";

    private readonly DtsxEventHandler eventHandler;
    private readonly string parentTaskName;

    public SsisEventHandlerOrchestrator(DtsxEventHandler eventHandler, string parentTaskName)
    {
        this.eventHandler = eventHandler ?? throw new ArgumentNullException(nameof(eventHandler));
        this.parentTaskName = parentTaskName;
        // A null reference ID is treated as empty before the event type is extracted from it.
        var refId = eventHandler.RefId.Value.AsString() ?? string.Empty;
        EventType = SsisEventHandlerHelper.ExtractEventTypeFromRefId(refId);
    }

    public DtsxEventHandler EventHandler => eventHandler;

    public string EventType { get; }

    /// <summary>
    /// Uses the reference ID when it is present; the separator-based name is built only when that
    /// ID string is null.
    /// </summary>
    public string GetName() => eventHandler.RefId.Value.AsString() ?? (parentTaskName + EventHandlerSeparator + EventType + "]");

    public string GetDescription() => $"Event Handler: {EventType} for {parentTaskName}";

    /// <summary>
    /// Yields no tasks when the handler has no executables node.
    /// </summary>
    public IEnumerable<IEtlOrchestratorTask> GetInnerTasks() =>
        eventHandler.Executables is { HasValue: true } executables
            ? executables.Value.Executables
            : [];

    public IEnumerable<IEtlOrchestratorTaskLink> GetLinks() => eventHandler.PrecedenceConstraints;

    public IReadOnlyDictionary<string, string> GetVariables() =>
        eventHandler.Variables.ToVariablesVsExpressionsDictionary();

    public IEnumerable<DtsxVariable> GetDtsxVariables() => eventHandler.Variables;
}
