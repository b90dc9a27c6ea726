// Written for this build from its subclasses and callers (SSIS configurators, translators and contexts); the
// first commit does not hold this class. Only the members they call are here.
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Base of the SSIS control-flow tasks: the executable's ref id ("Package\Sequence\Task") is its full name.
/// </summary>
public abstract class SsisOrchestratorTask : OrchestratorTask
{
    protected SsisOrchestratorTask(string name, string refId, IReadOnlyList<SsisEventHandlerTask> eventHandlerTasks,
        IReadOnlyDictionary<string, string> propertyExpressions, IReadOnlyDictionary<string, string> variables,
        string packageName)
        : base(name)
    {
        RefId = refId;
        EventHandlerTasks = eventHandlerTasks;
        PropertyExpressions = propertyExpressions;
        Variables = variables;
        PackageName = packageName;
    }

    public string RefId { get; }

    public IReadOnlyList<SsisEventHandlerTask> EventHandlerTasks { get; }

    /// <summary>Property name to its SSIS expression, as the executable declares them.</summary>
    public IReadOnlyDictionary<string, string> PropertyExpressions { get; }

    /// <summary>Variable name to its expression, for the variables the executable declares.</summary>
    public IReadOnlyDictionary<string, string> Variables { get; }

    public string PackageName { get; }

    public bool IsDisabled { get; init; }

    public string? DtsId { get; set; }

    public SsisForcedExecutionResult? ForceExecutionResult { get; set; }

    public override string FullName => RefId;

    public override string DdlIdentifierName => SsisNameUtilities.GetFormattedSsisIdentifier(FullName);

    public bool HasUnappliedPropertyExpressions =>
        PropertyExpressions.Any(expression => !IsAppliedPropertyExpression(expression.Key, expression.Value));

    /// <summary>
    /// Whether the orchestration applies the property expression itself: a non-empty "Disable" expression
    /// becomes the guard around the task's statements (SsisExecutableToSfTaskTranslator.WrapWithDisableExpression,
    /// which reports its own issue when it cannot translate it). Any other one is left for the task to report.
    /// </summary>
    public static bool IsAppliedPropertyExpression(string propertyName, string expression) =>
        propertyName == "Disable" && !string.IsNullOrWhiteSpace(expression);
}
