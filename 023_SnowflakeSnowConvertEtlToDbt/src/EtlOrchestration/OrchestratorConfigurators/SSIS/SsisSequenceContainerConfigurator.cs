/*
 * Turns an SSIS sequence container executable into a sequence container task. The task carries the
 * container AST, its property expressions and variables as dictionaries, the package name, the
 * disabled flag and the container's configured event handler tasks.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

/// <summary>
/// Configures SSIS sequence container tasks by converting the SSIS sequence container structure
/// into normalized orchestrator tasks for processing within the ETL pipeline.
/// </summary>
[Export(typeof(IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>))]
public class SsisSequenceContainerConfigurator
    : IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>
{
    /// <summary>
    /// Parameterless importing constructor: the configurator needs no injected services.
    /// </summary>
    [ImportingConstructor]
    public SsisSequenceContainerConfigurator()
    {
    }

    public string TaskType => "STOCK:SEQUENCE";

    public IOrchestratorTask CreateAndConfigure(
        DtsxControlFlowExecutable pipelineElement,
        SsisControlFlowDagProjectionContext context)
    {
        // Both name and refId come from RefId, so the task's name is the same as its reference id.
        var name = pipelineElement.RefId.Value.AsString();
        var refId = pipelineElement.RefId.Value.AsString();

        // Disabled state travels as a constructor flag rather than through the wrapping that the
        // Informatica configurators use.
        var isDisabled = pipelineElement.IsDisabled();

        // Configure event handlers attached to this container
        var eventHandlerTasks = SsisEventHandlerHelper.ConfigureEventHandlers(pipelineElement, context);

        return new SsisSequenceContainerTask(
            name,
            refId,
            containerExecutable: pipelineElement,
            propertyExpressions: pipelineElement.PropertyExpressions.ToPropertyExpressionDictionary(),
            variables: pipelineElement.Variables.ToVariablesVsExpressionsDictionary(),
            packageName: context.PackageName,
            isDisabled: isDisabled,
            eventHandlerTasks: eventHandlerTasks);
    }
}
