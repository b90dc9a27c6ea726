/*
 * Three MEF-exported variable wrappers for Informatica decision, email and worklet-execution
 * tasks, each built on the shared base wrapper with a converter imported under the
 * "InfPcToDbtAndSnowflakeScripting" contract. The decision and email wrappers declare let
 * statements for the non-built-in variables their condition or subject/body reference, and report
 * no variables as updated. The worklet wrapper overrides WrapWithVariables and builds a prologue
 * before the task statements, in this order: scope let, optional parameter file path let, config
 * initialization, parameter file load, then value-pair overrides. The private helpers supply the
 * last two steps and resolve "$"-prefixed source values against the variable context.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Constants;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Variables;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorVariableWrappers.Informatica;

[Export(typeof(IOrchestratorTaskVariableWrapper))]
public class InfPcDecisionTaskVariableWrapper : BaseOrchestratorTaskVariableWrapper<InfPcDecisionTask, InfPcOrchestrationConversionContext>
{
    [ImportingConstructor]
    public InfPcDecisionTaskVariableWrapper([Import("InfPcToDbtAndSnowflakeScripting")] IEtlOrchestratorVariablesConverter<InfPcOrchestrationConversionContext> variablesConverter)
        : base(variablesConverter)
    {
    }

    protected override IEnumerable<ISqlStatement> GetVariableDeclarations(InfPcDecisionTask task, IOrchestratorTaskTranslationContext context)
    {
        // Null references are dropped and built-in names are excluded, since only user variables
        // need a let declaration.
        var variablesNeeded = task.ConditionVariableReferences
                                  .Where(r => r.ReferencedVariable != null)
                                  .Select(r => r.ReferencedVariable!)
                                  .Where(v => !InfPcBuiltInVariables.All.Contains(v.Name))
                                  .ToList();

        // With no user variables, no declarations are emitted, even though the workflow scope
        // would otherwise be looked up.
        if (variablesNeeded.Count == 0)
            return [];

        // When there is no orchestration context, the scope is an empty string.
        var workflowScope = context.OrchestrationContext?.OrchestratorName ?? string.Empty;

        return variablesNeeded.Select(variable =>
            VariableCodeGenerationHelper.BuildVariableLetStatement(variable, InfPcToSnowflakeTypeMapper.Instance, workflowScope));
    }

    protected override IEnumerable<EtlVariableDefinition> GetRequiredVariables(InfPcDecisionTask task, IContextWithVariables context)
    {
        // Unlike the declarations, this list does not filter out built-in variables, so built-ins
        // referenced by the condition are still reported as required.
        return task.ConditionVariableReferences
                   .Where(r => r.ReferencedVariable != null)
                   .Select(r => r.ReferencedVariable!);
    }

    protected override IEnumerable<EtlVariableDefinition> GetVariablesNeedingUpdates(InfPcDecisionTask task, IContextWithVariables context)
    {
        return [];
    }
}

[Export(typeof(IOrchestratorTaskVariableWrapper))]
public class InfPcEmailTaskVariableWrapper : BaseOrchestratorTaskVariableWrapper<InfPcEmailTask, InfPcOrchestrationConversionContext>
{
    [ImportingConstructor]
    public InfPcEmailTaskVariableWrapper([Import("InfPcToDbtAndSnowflakeScripting")] IEtlOrchestratorVariablesConverter<InfPcOrchestrationConversionContext> variablesConverter)
        : base(variablesConverter)
    {
    }

    protected override IEnumerable<ISqlStatement> GetVariableDeclarations(InfPcEmailTask task, IOrchestratorTaskTranslationContext context)
    {
        // OfType drops null references here, which has the same effect as the null filter in the
        // decision wrapper.
        var variablesNeeded = task.SubjectBodyVariableReferences
                                  .Select(r => r.ReferencedVariable)
                                  .OfType<EtlVariableDefinition>()
                                  .Where(v => !InfPcBuiltInVariables.All.Contains(v.Name))
                                  .ToList();

        if (variablesNeeded.Count == 0)
            return [];

        var workflowScope = context.OrchestrationContext?.OrchestratorName ?? string.Empty;

        return variablesNeeded.Select(variable =>
            VariableCodeGenerationHelper.BuildVariableLetStatement(variable, InfPcToSnowflakeTypeMapper.Instance, workflowScope));
    }

    protected override IEnumerable<EtlVariableDefinition> GetRequiredVariables(InfPcEmailTask task, IContextWithVariables context)
    {
        return task.SubjectBodyVariableReferences
                   .Select(r => r.ReferencedVariable)
                   .OfType<EtlVariableDefinition>();
    }

    protected override IEnumerable<EtlVariableDefinition> GetVariablesNeedingUpdates(InfPcEmailTask task, IContextWithVariables context)
    {
        return [];
    }
}

[Export(typeof(IOrchestratorTaskVariableWrapper))]
public class InfPcExecuteWorkletTaskVariableWrapper : BaseOrchestratorTaskVariableWrapper<InfPcExecuteWorkletTask, InfPcOrchestrationConversionContext>
{
    [ImportingConstructor]
    public InfPcExecuteWorkletTaskVariableWrapper([Import("InfPcToDbtAndSnowflakeScripting")] IEtlOrchestratorVariablesConverter<InfPcOrchestrationConversionContext> variablesConverter)
        : base(variablesConverter)
    {
    }

    protected override IEnumerable<ISqlStatement> WrapWithVariables(
        IEnumerable<ISqlStatement> taskStatements,
        InfPcExecuteWorkletTask task,
        IOrchestratorTaskTranslationContext context)
    {
        // Outside an Informatica orchestration context, the task statements are returned
        // unchanged, with no prologue.
        if (context.OrchestrationContext is not InfPcOrchestrationConversionContext infPcContext)
            return taskStatements;

        var wrapped = new List<ISqlStatement>();
        var isInsideWorkletProcedure = infPcContext.IsGeneratingStoredProcedure;
        var scopeVariableName = InfPcNameUtilities.GetScopeVariableName(task.Name, isInsideWorkletProcedure);
        var configVariableName = InfPcNameUtilities.GetConfigVariableName(task.Name, isInsideWorkletProcedure);

        // Inside a worklet procedure, the scope is taken from the procedure's scope parameter; at
        // orchestrator level it is the literal orchestrator name, "_", and the task name.
        wrapped.Add(isInsideWorkletProcedure
            ? InfPcVariableCodeGenerationHelper.CreateScopeLetFromPScopeStatement(task.Name, scopeVariableName)
            : VariableCodeGenerationHelper.CreateScopeLetStatement(infPcContext.OrchestratorName + "_" + task.Name, scopeVariableName));

        var variableContext = context as IContextWithVariables;

        // The worklet counts as having its own variables when any definition's ConfigOuterKey
        // equals the referenced worklet name, ignoring case. If the context does not carry
        // variables, this is false.
        var hasInnerWorkletVariables = variableContext is not null
                                       && variableContext.AllDefinitions.Any(v =>
                                           string.Equals(v.ConfigOuterKey, task.ReferencedWorkletName, StringComparison.OrdinalIgnoreCase));

        // The parameter file path let is only emitted at orchestrator level, and only when the
        // workflow declares a parameter file.
        var workflowHasParamfile = !isInsideWorkletProcedure && infPcContext.HasWorkflowParameterFile;

        if (workflowHasParamfile)
        {
            wrapped.Add(VariableCodeGenerationHelper.CreateParamfilePathLetStatement());
        }

        if (hasInnerWorkletVariables)
        {
            // These three statements keep this order: the config let binds the variable that the
            // init call reads, and the scope is cleared before init fills it.
            wrapped.Add(VariableCodeGenerationHelper.CreateConfigLetStatement(task.ReferencedWorkletName, configVariableName));
            wrapped.Add(VariableCodeGenerationHelper.CreateClearVariablesCall(scopeVariableName));
            wrapped.Add(VariableCodeGenerationHelper.CreateInitVariablesFromConfigCall(configVariableName, scopeVariableName));
        }

        // The parameter file load is placed after the config initialization and before the
        // value-pair overrides.
        wrapped.AddRange(BuildParameterFileEmissionForOwnRow(
            task, infPcContext, isInsideWorkletProcedure, hasInnerWorkletVariables, workflowHasParamfile, scopeVariableName));

        if (variableContext is not null)
        {
            // Value-pair overrides need the variable definitions to resolve their sources, so they
            // are skipped when the context has none.
            wrapped.AddRange(BuildValuePairOverrideStatements(task, variableContext, infPcContext, scopeVariableName));
        }

        // The original task statements always come last, after the whole prologue.
        wrapped.AddRange(taskStatements);

        return wrapped;
    }

    protected override IEnumerable<EtlVariableDefinition> GetRequiredVariables(InfPcExecuteWorkletTask task, IContextWithVariables context)
    {
        return [];
    }

    protected override IEnumerable<EtlVariableDefinition> GetVariablesNeedingUpdates(InfPcExecuteWorkletTask task, IContextWithVariables context)
    {
        return [];
    }

    /// <summary>
    /// Emits the parameter file load for the worklet's own scope. Inside a worklet procedure it is
    /// built from the procedure's parameters; at orchestrator level it is emitted only when the
    /// workflow declares a parameter file and the worklet has variables of its own.
    /// </summary>
    private IEnumerable<ISqlStatement> BuildParameterFileEmissionForOwnRow(
        InfPcExecuteWorkletTask task,
        InfPcOrchestrationConversionContext infPcContext,
        bool isInsideWorkletProcedure,
        bool hasInnerWorkletVariables,
        bool workflowHasParamfile,
        string scopeVariableName)
    {
        if (isInsideWorkletProcedure)
        {
            // Inside a procedure, the load reads the "p_paramfile_path" and "p_ancestor_scopes"
            // procedure parameters, with no static stage path fallback.
            var ancestorsVariableName = InfPcNameUtilities.GetAncestorsVariableName(task.Name);
            var paramfileVariableName = InfPcNameUtilities.GetParamfileVariableName(task.Name);
            var statements = VariableCodeGenerationHelper.CreateLoadParameterFileCallInsideProcedure(
                stagePathVariable: "p_paramfile_path",
                staticStagePathFallback: null,
                ancestorsVariable: "p_ancestor_scopes",
                scopeVariableName: scopeVariableName,
                ancestorsLetName: ancestorsVariableName,
                paramfileLetName: paramfileVariableName);

            // Without worklet variables of its own, only the first generated statement is kept and
            // the rest of the load sequence is dropped.
            return hasInnerWorkletVariables ? statements : [statements[0]];
        }

        // At orchestrator level, the load requires both a workflow parameter file and worklet
        // variables; if either is missing, nothing is emitted.
        if (!workflowHasParamfile)
        {
            return [];
        }

        if (!hasInnerWorkletVariables)
        {
            return [];
        }

        // The only caller scope passed is the orchestrator name.
        string[] callerScopes = [infPcContext.OrchestratorName];
        var topLevel = VariableCodeGenerationHelper.CreateLoadParameterFileCallFromHostParam(
            "paramfile_path",
            callerScopes,
            scopeVariableName);
        return [topLevel];
    }

    private static IEnumerable<ISqlStatement> BuildValuePairOverrideStatements(
        InfPcExecuteWorkletTask task,
        IContextWithVariables variableContext,
        InfPcOrchestrationConversionContext infPcContext,
        string scopeVariableName)
    {
        var statements = new List<ISqlStatement>();

        // Each value pair whose source does not resolve to a known variable is silently skipped,
        // so only resolvable pairs produce an update call.
        foreach (var valuePair in task.ValuePairs)
        {
            if (!TryResolveSourceVariable(valuePair.SourceValue, variableContext, infPcContext, out var sourceVarName))
            {
                continue;
            }

            // Inside a stored procedure, the source value is read through the procedure's scope;
            // otherwise it is read using the orchestrator name as a literal scope.
            SqlExpr sourceValueExpr = infPcContext.IsGeneratingStoredProcedure
                ? InfPcVariableCodeGenerationHelper.BuildGetControlVariableUdfCallFromPScope(sourceVarName)
                : VariableCodeGenerationHelper.BuildGetControlVariableUdfCallFromLiteral(
                    sourceVarName, infPcContext.OrchestratorName);

            statements.Add(VariableCodeGenerationHelper.BuildUpdateControlVariableCall(
                valuePair.TargetName, sourceValueExpr, scopeVariableName));
        }

        return statements;
    }

    private static bool TryResolveSourceVariable(
        string sourceValue,
        IContextWithVariables variableContext,
        InfPcOrchestrationConversionContext infPcContext,
        out string sourceVarName)
    {
        // The out value is set to empty first, so every false return leaves it empty.
        sourceVarName = string.Empty;
        var trimmed = sourceValue.Trim();
        // Blank values and values not starting with "$" are treated as literals: for example,
        // "100" returns false and no override is made for it.
        if (string.IsNullOrEmpty(trimmed) || !trimmed.StartsWith("$"))
        {
            return false;
        }

        var stripped = InfPcNameUtilities.StripVariablePrefix(trimmed);
        if (string.IsNullOrEmpty(stripped))
        {
            return false;
        }

        // The first definition whose name matches the stripped name and whose orchestrator scope
        // matches the current orchestrator is used, both compared ignoring case.
        var match = variableContext.AllDefinitions.FirstOrDefault(v =>
            string.Equals(v.Name, stripped, StringComparison.OrdinalIgnoreCase) &&
            string.Equals(v.OrchestratorScope, infPcContext.OrchestratorName, StringComparison.OrdinalIgnoreCase));

        if (match is null)
        {
            return false;
        }

        // The caller receives the definition's ConstantReference, not the raw name from the value
        // pair.
        sourceVarName = match.ConstantReference;
        return true;
    }
}
