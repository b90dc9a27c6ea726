/*
 * Builds a Control task for a PowerCenter task instance from its name, folder, workflow, the
 * owning orchestrator's kind, the instance's fail-parent switch and the definition's control
 * option, then wraps the result when the instance is disabled. Only the control option needs the
 * task definition, which is read through a lookup service created from the context on each call. A
 * definition that cannot be found is logged and gives an empty option, so the task is still built.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.Informatica;

/// <summary>
/// Configures PowerCenter Control executables as <see cref="InfPcControlTask"/> terminal tasks.
/// The instance's Fail Parent If This Task Fails switch is read from the task instance and the
/// control option from the definition's Control Option attribute.
/// </summary>
[Export(typeof(IOrchestratorTaskConfigurator<InfPcTaskInstance, InfPcWorkflowDagProjectionContext>))]
public class InfPcControlTaskConfigurator
    : IOrchestratorTaskConfigurator<InfPcTaskInstance, InfPcWorkflowDagProjectionContext>
{
    /// <summary>
    /// Attribute key on the task definition whose value is passed unchanged to the task as its
    /// control option.
    /// </summary>
    private const string ControlOptionAttribute = "Control Option";

    private readonly IPowrmartWorkflowLookupServiceFactory lookupServiceFactory;
    /// <summary>
    /// Used only to warn when the task definition is missing.
    /// </summary>
    private readonly ILogger logger;

    [ImportingConstructor]
    public InfPcControlTaskConfigurator(
        IPowrmartWorkflowLookupServiceFactory lookupServiceFactory,
        ILogger logger)
    {
        this.lookupServiceFactory = lookupServiceFactory;
        this.logger = logger;
    }

    public string TaskType => "Control";

    public IOrchestratorTask CreateAndConfigure(
        InfPcTaskInstance pipelineElement,
        InfPcWorkflowDagProjectionContext context)
    {
        var name = pipelineElement.GetName();
        // A context without a folder falls back to the placeholder "UNKNOWN_FOLDER".
        var folderName = context.Folder?.Name.Value.AsString() ?? "UNKNOWN_FOLDER";
        var workflowName = context.Orchestrator.GetName();
        // True when the task sits inside a worklet rather than a workflow; the task receives this
        // as a flag.
        var isWorklet = context.Orchestrator is InfPcWorklet;
        var failParent = ReadsYes(pipelineElement.FailParentIfInstanceFails);
        var controlOption = this.ReadControlOption(pipelineElement, context);

        return new InfPcControlTask(
            name, folderName, workflowName, controlOption, failParent, isWorklet)
            .WrapIfDisabled(pipelineElement);
    }

    /// <summary>
    /// Looks the definition up by the instance's task name with repeated quotes removed. Only
    /// KeyNotFoundException is caught here, so any other failure from the factory or the lookup
    /// reaches the caller.
    /// </summary>
    private string ReadControlOption(InfPcTaskInstance pipelineElement, InfPcWorkflowDagProjectionContext context)
    {
        var taskName = pipelineElement.TaskName.Value.Text.RemoveMultipleQuotes();
        try
        {
            var lookupService = this.lookupServiceFactory.Create(context);
            var taskDefinition = lookupService.GetTaskDefinitionByName(taskName);
            return taskDefinition.Attributes.GetAttributeValue(ControlOptionAttribute);
        }
        catch (KeyNotFoundException)
        {
            // The definition is unavailable; the task keeps its unsupported warning.
            logger.LogWarning(
                "Control task definition '{TaskName}' was not found; the unsupported warning is kept.",
                taskName);
            // An empty string stands for "no control option" for the task.
            return string.Empty;
        }
    }

    /// <summary>
    /// An absent option counts as false. A present value counts only when it equals "YES" ignoring
    /// case, so "yes" and "Yes" match but "Y" or "TRUE" do not.
    /// </summary>
    private static bool ReadsYes(Zenletia.Common.AST.Option<InfPcLiteral> option)
    {
        if (!option.HasValue)
        {
            return false;
        }

        return string.Equals(option.Value.Value.AsString(), "YES", System.StringComparison.OrdinalIgnoreCase);
    }
}
