using System.Collections.Generic;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

/// <summary>
/// Helper class for configuring event handlers in SSIS orchestrator tasks.
/// Provides centralized logic for converting DtsxEventHandler instances
/// into SsisEventHandlerTask objects and registering them in the context.
/// </summary>
public static class SsisEventHandlerHelper
{
    private const string UnknownEventType = "Unknown";

    /// <summary>
    /// Configures event handlers for a pipeline element and returns the list of event handler tasks.
    /// </summary>
    public static IReadOnlyList<SsisEventHandlerTask> ConfigureEventHandlers(
        DtsxControlFlowExecutable pipelineElement,
        SsisControlFlowDagProjectionContext context)
    {
        // The parent RefId becomes the prefix of the fallback event handler RefId.
        var parentTaskName = pipelineElement.RefId.Value.AsString() ?? UnknownEventType;

        return ConfigureEventHandlersInternal(
            pipelineElement.EventHandlers,
            parentTaskName,
            context.PackageName,
            pipelineElement.DisablesEventHandlers());
    }

    public static IReadOnlyList<SsisEventHandlerTask> ConfigurePackageLevelEventHandlers(
        DtsxExecutable packageExecutable,
        SsisControlFlowDagProjectionContext context)
    {
        var parentTaskName = packageExecutable.RefId.Value.AsString() ?? "Package";

        return ConfigureEventHandlersInternal(
            packageExecutable.EventHandlers,
            parentTaskName,
            context.PackageName,
            packageExecutable.DisablesEventHandlers());
    }

    private static IReadOnlyList<SsisEventHandlerTask> ConfigureEventHandlersInternal(
        IEnumerable<DtsxEventHandler> eventHandlers,
        string parentTaskName,
        string packageName,
        bool ownerDisablesEventHandlers)
    {
        // One task per handler, in input order; an empty handler sequence yields an empty list.
        var eventHandlerTasks = new List<SsisEventHandlerTask>();

        // Process each event handler
        foreach (var eventHandler in eventHandlers)
        {
            var eventHandlerRefId = eventHandler.RefId.Value.AsString()
                ?? parentTaskName + ".EventHandlers[Unknown]";

            // Extract the event type from the RefId (format: ParentTask.EventHandlers[EventType])
            var eventType = ExtractEventTypeFromRefId(eventHandlerRefId);

            // A disabled handler on the owner disables every handler beneath it, whatever the
            // handler's own setting.
            var isDisabled = ownerDisablesEventHandlers || eventHandler.IsDisabled();
            var orchestrator = new SsisEventHandlerOrchestrator(eventHandler, parentTaskName);
            var variables = orchestrator.GetVariables();
            var propertyExpressions = eventHandler.PropertyExpressions.ToPropertyExpressionDictionary();

            // Create the event handler task
            var eventHandlerTask = new SsisEventHandlerTask(
                eventHandlerRefId,
                eventHandlerRefId,
                eventType,
                orchestrator,
                propertyExpressions,
                variables,
                packageName,
                isDisabled);
            eventHandlerTasks.Add(eventHandlerTask);
        }

        return eventHandlerTasks;
    }

    /// <summary>
    /// Extracts the event type from an event handler RefId.
    /// RefId format: Package\TaskName\EventHandlers[EventType]
    /// Example: "Package\AccountsCustomers\EventHandlers[OnError]" -> "OnError"
    /// </summary>
    public static string ExtractEventTypeFromRefId(string refId)
    {
        // The last bracket pair is used, so "A[x]\EventHandlers[OnError]" gives "OnError". A RefId
        // without a matched pair, or with "]" before "[", gives "Unknown", and "[]" gives an empty
        // string.
        var openBracketIndex = refId.LastIndexOf('[');
        var closeBracketIndex = refId.LastIndexOf(']');
        
        if (openBracketIndex >= 0 && closeBracketIndex > openBracketIndex)
        {
            return refId.Substring(openBracketIndex + 1, closeBracketIndex - openBracketIndex - 1);
        }
        
        return UnknownEventType;
    }
}
