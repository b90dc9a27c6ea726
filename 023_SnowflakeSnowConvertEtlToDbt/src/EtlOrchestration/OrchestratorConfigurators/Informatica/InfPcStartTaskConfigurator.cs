using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.Informatica;

/// <summary>
/// Exports a configurator for START tasks in Informatica workflows.
/// START tasks initiate workflow execution.
/// </summary>
[Export(
    typeof(
        IOrchestratorTaskConfigurator<
            InfPcTaskInstance,
            InfPcWorkflowDagProjectionContext
        >
    )
)]
public class InfPcStartTaskConfigurator
    : IOrchestratorTaskConfigurator<InfPcTaskInstance, InfPcWorkflowDagProjectionContext>
{
    /// <summary>
    /// Gets the task type handled by this configurator.
    /// </summary>
    public string TaskType => "START";

    /// <summary>
    /// Creates and configures an InfPcStartExecutionTask instance.
    /// </summary>
    /// <param name="pipelineElement">The pipeline element from the DAG orchestration node.</param>
    /// <param name="context">The projection context for this processor instance.</param>
    /// <returns>An instance of InfPcStartExecutionTask.</returns>
    public IOrchestratorTask CreateAndConfigure(
        InfPcTaskInstance pipelineElement,
        InfPcWorkflowDagProjectionContext context
    )
    {
        // The folder is optional in the context; the placeholder keeps the task name resolvable.
        string folderName = context.Folder?.Name.Value.AsString() ?? "UNKNOWN_FOLDER";
        string workflowName = context.Orchestrator.GetName();

        // The task id is fixed as "Start", so a workflow yields at most one distinct start task
        // id.
        var task = new InfPcStartExecutionTask("Start", folderName, workflowName);
        // Disabled task instances are wrapped rather than dropped, keeping their place in the DAG.
        return task.WrapIfDisabled(pipelineElement);
    }
}
