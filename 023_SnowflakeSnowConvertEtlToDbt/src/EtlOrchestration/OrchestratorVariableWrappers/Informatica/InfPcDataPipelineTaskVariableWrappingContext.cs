/*
 * Holds the per-task state for wrapping one Data Pipeline Task with variable handling. The
 * constructor computes every name, flag and in-scope variable list once, from the task, the
 * translation context and the output target. Wrapping phases then read these values and append
 * their output to Statements. In this document, the scope initialization phase (Order 100) adds
 * the scope let and, when NeedsConfigInitialization holds, the config block. The task body phase
 * (Order 300) then appends TaskStatements.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorVariableWrappers.Informatica;

/// <summary>
/// Mutable state shared across the per-task wrapping phases of a single Data Pipeline Task.
/// </summary>
public class InfPcDataPipelineTaskVariableWrappingContext
{
    /// <summary>
    /// Statements is the only mutable member: it starts empty and phases append to it, so the
    /// emitted order follows the order in which phases run.
    /// </summary>
    public List<ISqlStatement> Statements { get; } = [];

    public InfPcDataPipelineTaskVariableWrappingContext(
        IEnumerable<ISqlStatement> taskStatements,
        InfPcDataPipelineTask task,
        IOrchestratorTaskTranslationContext translationContext,
        IContextWithVariables variableContext,
        EtlOutputTarget activeOutputTarget)
    {
        TaskStatements = taskStatements;
        Task = task;
        TranslationContext = translationContext;
        VariableContext = variableContext;
        // When the orchestration context is not Informatica, InfPcContext is null:
        // IsInsideWorkletProcedure becomes false and WorkflowParameterFileName becomes null.
        InfPcContext = translationContext.OrchestrationContext as InfPcOrchestrationConversionContext;
        IsInsideWorkletProcedure = InfPcContext?.IsGeneratingStoredProcedure ?? false;

        // For example, orchestrator "WF_A" and task "s_B" give the session scope "WF_A_s_B", which
        // is compared against variable scopes outside worklet procedures.
        SessionScope = task.OrchestratorName + "_" + task.Name;
        ScopeVariableName = InfPcNameUtilities.GetScopeVariableName(task.Name, IsInsideWorkletProcedure);
        ConfigVariableName = InfPcNameUtilities.GetConfigVariableName(task.Name, IsInsideWorkletProcedure);

        // Only definitions without an expression that pass the scope test are kept, and
        // HasUserVariables is derived from this list.
        MappingVariables = [.. variableContext.AllDefinitions
            .Where(variable => !variable.HasExpression)
            .Where(variable => IsMappingVariableInScope(variable, task, SessionScope, IsInsideWorkletProcedure))];

        HasSqlQualifierOverrides = task.SessionSqOverrides.Count > 0;
        HasTargetOverrides = task.SessionTargetOverrides.Count > 0;
        HasLocationSeeds = task.SessionLocationSeeds.Count > 0;
        HasUserVariables = MappingVariables.Count > 0;

        WorkflowParameterFileName = InfPcContext?.WorkflowParameterFileName;
        EffectiveParameterFileName = task.ParameterFileName;
        // A non-blank workflow parameter file name replaces the task's own: task "t.par" with
        // workflow "w.par" gives "w.par", while a blank workflow name leaves "t.par".
        if (!string.IsNullOrWhiteSpace(WorkflowParameterFileName))
        {
            EffectiveParameterFileName = WorkflowParameterFileName;
        }

        // This checks the context's HasWorkflowParameterFile flag rather than
        // WorkflowParameterFileName, so it is worked out separately from
        // EffectiveParameterFileName.
        HasAnyParameterFile = (InfPcContext?.HasWorkflowParameterFile ?? false)
                              || !string.IsNullOrWhiteSpace(task.ParameterFileName);

        IsInlineProcedureCall = activeOutputTarget == EtlOutputTarget.SnowflakeScripting;
    }

    public IEnumerable<ISqlStatement> TaskStatements { get; }

    public InfPcDataPipelineTask Task { get; }

    public IOrchestratorTaskTranslationContext TranslationContext { get; }

    public IContextWithVariables VariableContext { get; }

    public InfPcOrchestrationConversionContext? InfPcContext { get; }

    public IReadOnlyList<EtlVariableDefinition> MappingVariables { get; }

    public string SessionScope { get; }

    public string ScopeVariableName { get; }

    public string ConfigVariableName { get; }

    public string? WorkflowParameterFileName { get; }

    public string? EffectiveParameterFileName { get; }

    public bool IsInsideWorkletProcedure { get; }

    public bool HasSqlQualifierOverrides { get; }

    public bool HasTargetOverrides { get; }

    public bool HasLocationSeeds { get; }

    public bool HasUserVariables { get; }

    public bool HasAnyParameterFile { get; }

    public bool IsInlineProcedureCall { get; }

    /// <summary>
    /// When this is true, the scope initialization phase adds the config let, the clear call and
    /// the init-from-config call after the scope let.
    /// </summary>
    public bool NeedsConfigInitialization =>
        HasUserVariables
        || HasSqlQualifierOverrides
        || HasTargetOverrides
        || HasLocationSeeds
        || Task.ReferencedBuiltInVariables.Count > 0
        || Task.SetVariableUsages.Count > 0;

    /// <summary>
    /// This includes every NeedsConfigInitialization case, and also post-session success
    /// assignments and inline SnowflakeScripting output.
    /// </summary>
    public bool RequiresWrapping =>
        NeedsConfigInitialization
        || Task.PostSessionSuccessAssignments.Count > 0
        || IsInlineProcedureCall;

    private static bool IsMappingVariableInScope(
        EtlVariableDefinition variable,
        InfPcDataPipelineTask task,
        string sessionScope,
        bool isInsideWorkletProcedure)
    {
        // Inside a worklet procedure, session scopes carry the worklet's prefix. A variable
        // therefore matches when its first hierarchy entry is the mapping name and its scope ends
        // with "_" plus the task name, ignoring case.
        if (isInsideWorkletProcedure)
        {
            return variable.ScopeHierarchy.Any()
                   && string.Equals(variable.ScopeHierarchy.First(), task.MappingName, StringComparison.OrdinalIgnoreCase)
                   && variable.Scope.EndsWith("_" + task.Name, StringComparison.OrdinalIgnoreCase);
        }

        // Outside a worklet procedure, the scope must equal the session scope exactly (ignoring
        // case), and the hierarchy must be non-empty.
        return string.Equals(variable.Scope, sessionScope, StringComparison.OrdinalIgnoreCase)
               && variable.ScopeHierarchy.Any();
    }
}
