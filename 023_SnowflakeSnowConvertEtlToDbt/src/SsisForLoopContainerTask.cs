// Written for this build from its callers (SsisForLoopContainerConfigurator, its translator and variable wrapper);
// the first commit does not hold this class. Only the members they call are here.
using System.Collections.Generic;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// An SSIS For Loop container: its init, evaluation and assign expressions around the inner tasks.
/// </summary>
public class SsisForLoopContainerTask : SsisContainerTask
{
    public SsisForLoopContainerTask(string name, string refId, DtsxControlFlowExecutable containerExecutable,
        IReadOnlyDictionary<string, string> propertyExpressions, IReadOnlyDictionary<string, string> variables,
        string? initExpression, string? evalExpression, string? assignExpression, string packageName,
        bool isDisabled = false, IReadOnlyList<SsisEventHandlerTask>? eventHandlerTasks = null)
        : base(name, refId, containerExecutable, propertyExpressions, variables, packageName, isDisabled, eventHandlerTasks)
    {
        InitExpression = initExpression;
        EvalExpression = evalExpression;
        AssignExpression = assignExpression;
    }

    public override string PlatformTaskType => "STOCK:FORLOOP";

    public string? InitExpression { get; }

    public string? EvalExpression { get; }

    public string? AssignExpression { get; }

    /// <summary>Without an evaluation expression there is no loop test to translate.</summary>
    public bool HasLoopExpressions => !string.IsNullOrWhiteSpace(EvalExpression);
}
