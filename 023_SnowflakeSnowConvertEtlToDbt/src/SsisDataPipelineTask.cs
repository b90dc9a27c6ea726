using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// SSIS data flow task, tracked along with the variables it changes and the property expressions it
/// needs.
/// </summary>
public class SsisDataPipelineTask : SsisOrchestratorTask, IDataPipelineTask, IDescriptiveOrchestratorTask
{
    /// <summary>
    ///     Contains the variables that are present in the variables declaration section of the task but
    ///     were not declared in the root scope of the package.
    ///     <para>
    ///         Contains the restoration information of each variable. For example, if variable @user_variable is changed
    ///         to "ModelName" during execution of the orchestrator and the original value was "OriginalValue", then this list
    ///         will contain an element @user_variable -> "OriginalValue".
    ///         Snowconvert will receive this list in the orchestrator and add restoration sentences post data pipeline task execution.
    ///     </para>
    /// </summary>
    public readonly IReadOnlyList<EtlVariableDefinition> VariableToRestoreAfterExecution;

    /// <summary>
    ///     Set of property expression keys that would normally need EnvironmentConfig activity,
    ///     but are already handled by the DBT model's <c>config(alias=..., schema=...)</c> block.
    ///     When non-empty, these keys are removed from the effective outside-dbt-model count used
    ///     for EnvironmentConfig trigger decisions, preventing unnecessary Activity steps.
    /// </summary>
    public IReadOnlySet<string> DbtModelPropertyExpressions { get; init; } = System.Collections.Immutable.ImmutableHashSet<string>.Empty;

    public SsisDataPipelineTask(string name, string refId, IReadOnlyList<SsisEventHandlerTask> eventHandlerTasks,
        IReadOnlyDictionary<string, string> propertyExpressions, IReadOnlyDictionary<string, string> variables,
        IReadOnlyList<EtlVariableDefinition> variableToRestoreAfterExecution, string packageName,
        string description = "") :
        base(name, refId, eventHandlerTasks, propertyExpressions, variables, packageName)
    {
        Description = description;
        VariableToRestoreAfterExecution = variableToRestoreAfterExecution;
    }

    /// <summary>
    /// Short form for a pipeline with no event handlers, property expressions, variables or
    /// restorations.
    /// </summary>
    public SsisDataPipelineTask(string name, string refId, string packageName, string description = "") :
        base(name, refId, [], ReadOnlyDictionary<string, string>.Empty, ReadOnlyDictionary<string, string>.Empty,
    packageName)
    {
        Description = description;
        VariableToRestoreAfterExecution = ReadOnlyCollection<EtlVariableDefinition>.Empty;
    }

    public override string PlatformTaskType => "Microsoft.Pipeline";

    public string Description { get; }

    /// <summary>
    /// True only if some expression is neither already applied nor covered by the dbt model config;
    /// this drives the decision to add an EnvironmentConfig step.
    /// </summary>
    public bool HasPropertyExpressionsOutsideDbtModels =>
        PropertyExpressions.Any(expression =>
            !IsAppliedPropertyExpression(expression.Key, expression.Value) &&
            !DbtModelPropertyExpressions.Contains(expression.Key));
}
