using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

/// <summary>
/// Converts SSIS Expression Tasks into DAG assignment tasks.
/// </summary>
[Export(typeof(IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>))]
public class SsisExpressionTaskConfigurator : IOrchestratorTaskConfigurator<
    DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>
{
    /// <summary>
    /// Task type that this configurator supports.
    /// </summary>
    public string TaskType => "Microsoft.ExpressionTask";

    /// <summary>
    /// Configures an Expression Task from SSIS control flow elements.
    /// </summary>
    /// <param name="pipelineElement">Control flow element to configure.</param>
    /// <param name="context">Package-level context.</param>
    /// <returns>Configured assignment DAG task.</returns>
    public IOrchestratorTask CreateAndConfigure(
        DtsxControlFlowExecutable pipelineElement,
        SsisControlFlowDagProjectionContext context)
    {
        var expression = GetExpression(pipelineElement);
        var eventHandlerTasks = SsisEventHandlerHelper.ConfigureEventHandlers(pipelineElement, context);
        // Expression tasks never supply binding variables, so an empty array is always passed.
        var bindingVariables = Array.Empty<string>();

        // The object name is passed first and the ref id second, opposite to the execute-package
        // task's order; a missing RefId falls back to a fixed label.
        return new SsisAssignmentTask(
            pipelineElement.ObjectName.Value.AsString(),
            pipelineElement.RefId?.Value.AsString()
            ?? "UNKNOWN_EXPRESSION_TASK",
            expression,
            eventHandlerTasks,
            pipelineElement.PropertyExpressions.ToPropertyExpressionDictionary(),
            pipelineElement.Variables.ToVariablesVsExpressionsDictionary(),
            string.Empty,
            bindingVariables,
            context.PackageName)
        {
            IsDisabled = pipelineElement.IsDisabled()
        };
    }

    /// <summary>
    /// Gets the expression text from a DtsxExecutable.
    /// </summary>
    /// <param name="executable">The SSIS executable containing expression data.</param>
    /// <returns>Expression text, or empty string if no expression data is found.</returns>
    private static string GetExpression(DtsxControlFlowExecutable executable)
    {
        // An element with no object data has no expression, so an empty string is returned.
        if (executable.ObjectData.Count < 1)
        {
            return string.Empty;
        }

        // Entries are searched by type rather than by position, so other object data ahead of the
        // expression data is skipped.
        var expressionTaskObjectData =
            executable.ObjectData.FirstOrDefault(
                objectData => objectData is DtsxExpressionTaskObjectData)
            as DtsxExpressionTaskObjectData;

        return (expressionTaskObjectData?.Expression.Value.AsString()
                   ?? string.Empty)
               ?? string.Empty;
    }
}
