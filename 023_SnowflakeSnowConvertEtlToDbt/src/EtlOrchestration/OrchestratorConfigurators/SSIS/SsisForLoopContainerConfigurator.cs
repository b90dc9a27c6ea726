using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

/// <summary>
/// Orchestrator configurator for SSIS For Loop Container.
/// This configurator creates SsisForLoopContainerTask instances
/// from the container's init, evaluation and assign expressions.
/// </summary>
[Export(typeof(IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>))]
public class SsisForLoopContainerConfigurator : IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>
{
    [ImportingConstructor]
    public SsisForLoopContainerConfigurator()
    {
    }

    public string TaskType => "STOCK:FORLOOP";

    /// <summary>
    /// Creates and configures the SsisForLoopContainer task.
    /// </summary>
    /// <param name="pipelineElement">The SSIS For Loop container element to configure</param>
    /// <param name="context">Control flow context</param>
    /// <returns>Configured SsisForLoopContainerTask</returns>
    public IOrchestratorTask CreateAndConfigure(DtsxControlFlowExecutable pipelineElement, SsisControlFlowDagProjectionContext context)
    {
        var originalName = pipelineElement.RefId.Value.AsString();
        var isDisabled = pipelineElement.IsDisabled();
        var eventHandlerTasks = SsisEventHandlerHelper.ConfigureEventHandlers(pipelineElement, context);

        // For Loop container uses refId as name since it doesn't have a named staging table
        var name = originalName;

        // Convert to dictionaries for AST - extract property expressions and variables
        var propertyExpressions = pipelineElement.PropertyExpressions.ToPropertyExpressionDictionary();
        var variables = pipelineElement.Variables.ToVariablesVsExpressionsDictionary();

        // Extract For Loop specific AST elements
        Option<DtsxLiteral> initExpression = pipelineElement.InitExpression;
        Option<DtsxLiteral> evaluationExpression = pipelineElement.EvalExpression;
        Option<DtsxLiteral> assignExpression = pipelineElement.AssignExpression;

        // An absent expression is passed as null, not empty, so the task can tell missing from
        // blank.
        var initValue = initExpression.HasValue ? initExpression.Value.Value.AsString() : null;
        var evaluationValue = evaluationExpression.HasValue ? evaluationExpression.Value.Value.AsString() : null;
        var assignValue = assignExpression.HasValue ? assignExpression.Value.Value.AsString() : null;

        var task = new SsisForLoopContainerTask(
            name, originalName, pipelineElement,
            propertyExpressions, variables,
            initValue, evaluationValue, assignValue,
            context.PackageName,
            isDisabled, eventHandlerTasks);

        return task;
    }
}
