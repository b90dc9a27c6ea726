/*
 * Models an SSIS expression task that assigns an expression's result to a variable. It passes the
 * shared event handler, property expression and variable data to the base class, and keeps the
 * expression, its target variable and the variables it reads.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt;

public class SsisAssignmentTask : SsisOrchestratorTask, Snowflake.SnowConvert.EtlToDbt.OrchestratorTasks.Interfaces.IAssignmentTask
{
    public SsisAssignmentTask(
        string name,
        string refId,
        string expression,
        IReadOnlyList<SsisEventHandlerTask> eventHandlerTasks,
        IReadOnlyDictionary<string, string> propertyExpressions,
        IReadOnlyDictionary<string, string> variables,
        string assignedVariable,
        IReadOnlyList<string> expressionVariables,
        string packageName)
        : base(name, refId, eventHandlerTasks, propertyExpressions, variables, packageName)
    {
        Expression = expression;
        AssignedVariable = assignedVariable;
        ExpressionVariables = expressionVariables;
    }

    /// <summary>
    /// This fixed identifier matches the example in the base class documentation.
    /// </summary>
    public override string PlatformTaskType => "Microsoft.ExpressionTask";

    public string Expression { get; }

    public IReadOnlyList<string> ExpressionVariables { get; }

    public string AssignedVariable { get; }
}
