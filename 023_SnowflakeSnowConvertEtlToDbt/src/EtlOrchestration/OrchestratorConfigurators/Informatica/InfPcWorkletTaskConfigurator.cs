using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.Informatica;

/// <summary>
/// Exports a configurator for WORKLET tasks in Informatica workflows.
/// WORKLET tasks execute a reusable worklet component within a workflow.
/// </summary>
[Export(
    typeof(
        IOrchestratorTaskConfigurator<
            InfPcTaskInstance,
            InfPcWorkflowDagProjectionContext
        >
    )
)]
public class InfPcWorkletTaskConfigurator
    : IOrchestratorTaskConfigurator<InfPcTaskInstance, InfPcWorkflowDagProjectionContext>
{
    /// <summary>
    /// Gets the task type handled by this configurator.
    /// </summary>
    public string TaskType => "WORKLET";

    /// <summary>
    /// Creates and configures an InfPcExecuteWorkletTask instance.
    /// </summary>
    /// <param name="pipelineElement">The pipeline element from the DAG orchestration node.</param>
    /// <param name="context">The projection context for this processor instance.</param>
    /// <returns>An instance of InfPcExecuteWorkletTask.</returns>
    public IOrchestratorTask CreateAndConfigure(
        InfPcTaskInstance pipelineElement,
        InfPcWorkflowDagProjectionContext context
    )
    {
        string taskId = pipelineElement.GetName();
        // The worklet name is taken from the raw text with repeated quotes collapsed, not from
        // AsString.
        string workletName = pipelineElement
            .TaskName.Value.Text.RemoveMultipleQuotes();
        // Unlike start and unsupported tasks, a missing folder gives an empty string here, not a
        // placeholder.
        string folderName = context.Folder?.Name.Value.AsString() ?? string.Empty;
        string workflowName = context.Orchestrator.GetName();

        // Each value pair becomes an argument; null names or values become empty strings, both are
        // trimmed, and the name loses its variable prefix.
        ReadOnlyCollection<InfPcWorkletValuePairAssignment> arguments = pipelineElement
            .ValuePairs.Select(vp =>
            {
                string variableName = InfPcNameUtilities
                    .StripVariablePrefix((vp.Name.Value?.AsString() ?? string.Empty).Trim());
                string variableValue =
                    (vp.Value.Value?.AsString() ?? string.Empty).Trim();

                return new InfPcWorkletValuePairAssignment(variableName, variableValue);
            })
            .ToList()
            .AsReadOnly();

        var task = new InfPcExecuteWorkletTask(
            taskId,
            folderName,
            workflowName,
            workletName,
            arguments
        );

        // Disabled worklet instances are wrapped so they stay in the DAG without running.
        return task.WrapIfDisabled(pipelineElement);
    }
}
