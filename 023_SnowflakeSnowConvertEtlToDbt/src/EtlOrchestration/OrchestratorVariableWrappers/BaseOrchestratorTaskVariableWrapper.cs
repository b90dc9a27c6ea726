using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Variables;
using Snowflake.SnowConvert.EtlToDbt.Variables;

using Miberia.AnsiSql.AST;

using Miberia.SnowFlake.Sql.Ast;

using SnowFlake.Common.Script.Ast;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorVariableWrappers;

/// <summary>
/// Base class for orchestrator variable wrappers that provides common functionality
/// </summary>
/// <typeparam name="TContext">The context type that implements IOrchestrationConversionContext</typeparam>
/// <typeparam name="TTask">The task type that implements IOrchestratorTask</typeparam>
public abstract class BaseOrchestratorTaskVariableWrapper<TTask, TContext>(IEtlOrchestratorVariablesConverter<TContext> variablesConverter) : IOrchestratorTaskVariableWrapper

   where TTask : IOrchestratorTask
    where TContext : IOrchestrationConversionContext {
    /// <summary>
    /// The variables converter to convert variables to assignments and statements.
    /// </summary>
    protected readonly IEtlOrchestratorVariablesConverter<TContext> variablesConverter = variablesConverter;

    /// <summary>
    /// The SQL emitter for creating AST nodes.
    /// </summary>
    protected static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// The SnowFlake SQL emitter for creating AST nodes.
    /// </summary>
    protected static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// Determines if this wrapper is applicable to the given task.
    /// </summary>
    /// <param name="task">The orchestrator task to check.</param>
    /// <returns>True if this wrapper can handle the task, false otherwise.</returns>
    public bool IsApplicable(IOrchestratorTask task) => task is TTask;

    /// <summary>
    /// Wraps the given task statements with necessary variable assignments.
    /// </summary>
    /// <param name="taskStatements">The task statements to wrap.</param>
    /// <param name="task">The orchestrator task.</param>
    /// <param name="context">The translation context containing variable information.</param>
    /// <returns>The statements wrapped with variable assignments.</returns>
    public IEnumerable<ISqlStatement> WrapWithVariables(IEnumerable<ISqlStatement> taskStatements, IOrchestratorTask task, IOrchestratorTaskTranslationContext context)
        => WrapWithVariables(taskStatements, (TTask)task, context);

    /// <summary>
    /// Wraps the given task statements with necessary variable assignments.
    /// /// </summary>
    /// <param name="taskStatements">The task statements to wrap.</param>
    /// <param name="task">The task to wrap.</param>
    /// <param name="context">The translation context.</param>
    /// <returns>The statements wrapped with variable assignments.</returns>
    protected virtual IEnumerable<ISqlStatement> WrapWithVariables(IEnumerable<ISqlStatement> taskStatements, TTask task, IOrchestratorTaskTranslationContext context) {
        // Output order is fixed: declarations first, then the task's own statements, then updates,
        // so the task reads declared values and the updates see its results.
        var result = new List<ISqlStatement>();

        // Materialized once so the count check and AddRange share one evaluation and derived
        // implementations are not enumerated twice.
        var variableDeclarations = GetVariableDeclarations(task, context).ToList();
        result.AddRange(variableDeclarations);

        // Computed before the early return so an empty declaration list alone does not skip the
        // wrap when updates exist.
        var variablesUpdates = GetVariableUpdates(task, context).ToList();

        // If both are empty, return the original statements
        if (variableDeclarations.Count == 0 && variablesUpdates.Count == 0) {
            // Returns the caller's sequence itself, not a copy; callers get the same instance and
            // the same lazy evaluation they passed in.
            return taskStatements;
        }

        // The task statements are inserted only after all declarations; if declarations followed
        // them, the task would use variables before they exist.
        result.AddRange(taskStatements);
        // Updates come last to write back values the task may have changed; moving them earlier
        // would save pre-task values.
        result.AddRange(variablesUpdates);

        return result;
    }

    /// <summary>
    /// Gets variable declarations for the variables required by the orchestrator task.
    /// Determines which variables are required for the task and generates appropriate declarations.
    /// Called when generating the code for a task in an orchestrator.
    /// </summary>
    /// <param name="task">The orchestrator task</param>
    /// <param name="context">The context of the orchestrator</param>
    /// <returns>Results of the script conversion</returns>
    public IEnumerable<ISqlStatement> GetVariableDeclarations(IOrchestratorTask task, IOrchestratorTaskTranslationContext context)
        => GetVariableDeclarations((TTask)task, context);

    /// <summary>
    /// Gets variable declarations for the variables required by the orchestrator task.
    /// Determines which variables are required for the task and generates appropriate declarations.
    /// Called when generating the code for a task in an orchestrator.
    /// </summary>
    /// <param name="task">The orchestrator task</param>
    /// <param name="context">The context of the orchestrator</param>
    /// <returns>Results of the script conversion</returns>
    protected virtual IEnumerable<ISqlStatement> GetVariableDeclarations(TTask task, IOrchestratorTaskTranslationContext context) {
        // A context without variables yields nothing rather than failing, so wrappers also work
        // for orchestrators that carry no variables.
        if (context is not IContextWithVariables contextWithVariables) {
            return Enumerable.Empty<ISqlStatement>();
        }

        // Materialized so the emptiness check and the converter call enumerate the required
        // variables only once.
        var requiredVariables = GetRequiredVariables(task, contextWithVariables).ToList();

        // With no variables the converter is never called, so it never sees an empty list.
        if (requiredVariables.Count == 0) {
            return Enumerable.Empty<ISqlStatement>();
        }

        // The orchestrator name is passed along with the variables, so the same variable list may
        // produce different statements per orchestrator.
        return variablesConverter.GetVariablesLetStatements(requiredVariables, context.OrchestrationContext.OrchestratorName);
    }

    /// <summary>
    /// Gets variable updates for the variables required by the orchestrator task.
    /// Called when generating the code for a task in an orchestrator.
    /// </summary>
    /// <param name="task">The orchestrator task</param>
    /// <param name="context">The context of the orchestrator</param>
    /// <returns>Results of the script conversion</returns>
    public IEnumerable<ISqlStatement> GetVariableUpdates(IOrchestratorTask task, IOrchestratorTaskTranslationContext context)
        => GetVariableUpdates((TTask)task, context);

    /// <summary>
    /// Gets variable reassignments for the variables required by the orchestrator task.
    /// This is called after the task has been added to the context to capture updated variable values.
    /// </summary>
    /// <param name="task">The orchestrator task</param>
    /// <param name="context">The context of the orchestrator</param>
    /// <returns>Results of the script conversion</returns>
    public IEnumerable<ISqlStatement> GetVariableReassignments(IOrchestratorTask task, IOrchestratorTaskTranslationContext context)
        => GetVariableReassignments((TTask)task, context);

    /// <summary>
    /// Gets variable reassignments for the variables required by the orchestrator task.
    /// This is called after the task has been added to the context to capture updated variable values.
    /// </summary>
    /// <param name="task">The orchestrator task</param>
    /// <param name="context">The context of the orchestrator</param>
    /// <returns>Results of the script conversion</returns>
    protected virtual IEnumerable<ISqlStatement> GetVariableReassignments(TTask task, IOrchestratorTaskTranslationContext context) {
        // Same guard as for declarations: reassignments are only possible when the context exposes
        // variables.
        if (context is not IContextWithVariables contextWithVariables) {
            return Enumerable.Empty<ISqlStatement>();
        }

        // Uses the same required set as declarations, so every reassigned variable is also
        // declared by this wrapper.
        var requiredVariables = GetRequiredVariables(task, contextWithVariables).ToList();

        // Get reassignment statements for all variables
        if (!requiredVariables.Any()) {
            // Empty result keeps the converter from being asked to reassign nothing.
            return Enumerable.Empty<ISqlStatement>();
        }

        // Unlike declarations, reassignments are not placed by WrapWithVariables; the caller
        // invokes this separately after the task is added to the context.
        return variablesConverter.GetVariablesReassignmentStatements(requiredVariables, context.OrchestrationContext.OrchestratorName);
    }

    /// <summary>
    /// Gets variable updates for the variables required by the orchestrator task.
    /// This is called after the task has been added to the context to capture updated variable values.
    /// </summary>
    /// <param name="task">The orchestrator task</param>
    /// <param name="context">The context of the orchestrator</param>
    /// <returns>Results of the script conversion</returns>
    protected virtual IEnumerable<ISqlStatement> GetVariableUpdates(TTask task, IOrchestratorTaskTranslationContext context) {
        // Updates share the guard so a context without variables makes WrapWithVariables fall back
        // to the original statements.
        if (context is not IContextWithVariables contextWithVariables) {
            return Enumerable.Empty<ISqlStatement>();
        }

        // Goes through GetVariablesNeedingUpdates, not GetRequiredVariables, so subclasses can
        // narrow updates without changing declarations.
        var variablesNeedingUpdates = GetVariablesNeedingUpdates(task, contextWithVariables).ToList();

        // No update statements for an empty set; together with no declarations this leaves the
        // task statements unwrapped.
        if (variablesNeedingUpdates.Count == 0) {
            return Enumerable.Empty<ISqlStatement>();
        }

        // Unlike declarations and reassignments, update statements take no orchestrator name.
        return variablesConverter.GetVariablesUpdateStatements(variablesNeedingUpdates);
    }

    /// <summary>
    /// Gets the variables that are required by the specified task.
    /// This is a common pattern used across all task wrappers.
    /// </summary>
    /// <param name="task">The task to get required variables for</param>
    /// <param name="context">The variable context</param>
    /// <returns>The variables required by the task</returns>
    protected virtual IEnumerable<EtlVariableDefinition> GetRequiredVariables(TTask task, IContextWithVariables context) => context.Variables.Concat(context.Parameters);

    /// <summary>
    /// Gets the variables that might need updates based on what the task modifies.
    /// Override this method in specific implementations to customize which variables need updates.
    /// </summary>
    /// <param name="task">The task to check</param>
    /// <param name="context">The variable context</param>
    /// <returns>Variables to generate update statements for</returns>
    protected virtual IEnumerable<EtlVariableDefinition> GetVariablesNeedingUpdates(TTask task, IContextWithVariables context) => GetRequiredVariables(task, context);
}
