#nullable disable
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;

/// <summary>
/// Translates a SSIS DataFlow task into Snowflake context. It generates the code
/// creating a variable 'scope' with the current orchestrator scope in order to later
/// execute the corresponding DbtExecute task.
/// </summary>
[Export("SsisToDbt", typeof(IOrchestratorTaskTranslator))]
public class SsisDataPipelineTaskTranslator : SsisExecutableToSfTaskTranslator<SsisDataPipelineTask,
    IOrchestratorTaskTranslationContext>
{
    private readonly IExecuteDbtProjectStatementGenerator executeDbtProjectStatementGenerator;
    private readonly IMigrationDataService migrationDataService;
    private readonly IWorkloadDbtProjectNameProvider workloadProjectNameProvider;

    [ImportingConstructor]
    public SsisDataPipelineTaskTranslator(
        IIssueCommentGenerator issueCommentGenerator,
        [Import("SsisToDbt")] ISfCreateTaskEmitter sfCreateTaskEmitter,
        IExecuteDbtProjectStatementGenerator executeDbtProjectStatementGenerator,
        ITaskVariableWrapperService variableWrapperService,
        IMigrationDataService migrationDataService,
        IWorkloadDbtProjectNameProvider workloadProjectNameProvider)
        : base(issueCommentGenerator, sfCreateTaskEmitter, variableWrapperService)
    {
        this.executeDbtProjectStatementGenerator = executeDbtProjectStatementGenerator;
        this.migrationDataService = migrationDataService;
        this.workloadProjectNameProvider = workloadProjectNameProvider;
    }

    /// <summary>
    /// Picks one of three outputs for the data flow: an inlined script, a CALL to its procedure, or
    /// a dbt project execution. The two Snowflake Scripting outputs are chosen by the same
    /// predicates that AddPostStatements checks, so the two methods must keep agreeing.
    /// </summary>
    protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(
        SsisDataPipelineTask task,
        IOrchestratorTaskTranslationContext context)
    {
        string dataFlowName = SsisNameUtilities.GetComponentNameWithoutPackage(task.FullName);

        // Snowflake scripting data flows produce a stored procedure. When an inline script is
        // available for the data flow its body is emitted in place; otherwise the procedure
        // is called with a nested scope.
        if (IsSnowflakeScriptDataFlow(dataFlowName, context))
        {
            return ShouldInlineForEachCopy(dataFlowName, context)
                ? CreateInlineSnowflakeScript(task, dataFlowName, context)
                : CreateSnowflakeScriptProcedureCall(task, dataFlowName, context);
        }

        return CreateDbtProjectExecuteStatement(task, dataFlowName, context);
    }

    protected override IReadOnlyCollection<ISqlStatement> AddPostStatements(SsisDataPipelineTask task,
        IReadOnlyCollection<ISqlStatement> wrappedStatements,
        IOrchestratorTaskTranslationContext context)
    {
        string dataFlowName = SsisNameUtilities.GetComponentNameWithoutPackage(task.FullName);
        // The procedure-call path skips the base post statements, while the inline path and the
        // dbt path keep them. The inline path has already added its own registered post statements
        // ahead of them.
        if (IsSnowflakeScriptDataFlow(dataFlowName, context) && !ShouldInlineForEachCopy(dataFlowName, context))
        {
            return wrappedStatements;
        }

        return base.AddPostStatements(task, wrappedStatements, context);
    }

    /// <summary>Whether the data flow results from a Snowflake Scripting component (surfaced to
    /// this task through the orchestration conversion context).</summary>
    private bool IsSnowflakeScriptDataFlow(string dataFlowName, IOrchestratorTaskTranslationContext context) =>
        AsSsisOrchestration(context)?.SnowflakeScriptDataFlows.Contains(dataFlowName) ?? false;

    /// <summary>Whether a Snowflake Scripting data flow has a script to be inlined instead of
    /// calling its procedure.</summary>
    private static bool ShouldInlineForEachCopy(string projectName, IOrchestratorTaskTranslationContext context)
        => AsSsisOrchestration(context)?.SnowflakeScriptsByDataFlow?.ContainsKey(projectName) ?? false;

    /// <summary>
    /// Emits a Snowflake Scripting data flow as its script inlined, plus the post-processing
    /// statements registered for the data flow. No CALL is generated.
    /// </summary>
    private IReadOnlyCollection<ISqlStatement> CreateInlineSnowflakeScript(
        SsisDataPipelineTask task,
        string projectName,
        IOrchestratorTaskTranslationContext context)
    {
        List<ISqlStatement> resultingStatements = [];
        var orchestrationContext = AsSsisOrchestration(context);
        if (orchestrationContext != null
            && orchestrationContext.SnowflakeScriptsByDataFlow.TryGetValue(projectName, out ISqlStatement? script))
        {
            if (task.HasUnappliedPropertyExpressions)
            {
                // The script has property expressions that could not be applied: flag it.
                script = AddTaskIssue(script,
                    IssueName.DataPipelineTaskUnappliedPropertyExpressionsAssessment, task, context);
            }

            // The script always comes before its registered post statements, and the variable
            // restore is appended after both.
            resultingStatements.Add(OrchestratorTaskTranslator<SsisDataPipelineTask, IOrchestratorTaskTranslationContext>.Sf.Stat(script));

            if (orchestrationContext.SnowflakePostStatementsByDataFlow.TryGetValue(projectName,
                    out var postStatements))
            {
                resultingStatements.AddRange(postStatements);
            }
        }
        else
        {
            // No inline script was found for the dataflow: emit an empty statement with a comment.
            resultingStatements.Add(OrchestratorTaskTranslator<SsisDataPipelineTask, IOrchestratorTaskTranslationContext>.Sf.EmptyQuery()
                .ApplyToComments(comments => comments.Add(
                    OrchestratorTaskTranslator<SsisDataPipelineTask, IOrchestratorTaskTranslationContext>.Sql.LineComment(
                        $" Dataflow [{task.FullName}] - inline script was not found"))));
        }

        GenerateCodeToRestoreVariablesFromControlTable(task, context, resultingStatements);

        return resultingStatements;
    }

    /// <summary>
    /// Emits the Snowflake Scripting data flow as a CALL to its stored procedure, preceded by
    /// a block-local variable carrying the orchestrator scope.
    /// </summary>
    private IReadOnlyCollection<ISqlStatement> CreateSnowflakeScriptProcedureCall(
        SsisDataPipelineTask task,
        string projectName,
        IOrchestratorTaskTranslationContext context)
    {
        List<ISqlStatement> resultingStatements = [];

        // The procedure is named after the data flow object name scoped by its package.
        var procedureName = SsisNameUtilities.FormatDataFlowProcedureName(
            SsisNameUtilities.DataFlowObjectName(AsSsisOrchestration(context)?.ScopedPackageName, projectName));
        ISqlStatement callStatement = EtlPipelineProcedureBuilder.EmitCall(procedureName);

        if (task.HasUnappliedPropertyExpressions)
        {
            callStatement = AddTaskIssue(callStatement,
                IssueName.DataPipelineTaskUnappliedPropertyExpressionsAssessment, task, context);
        }

        // The call still needs the orchestrator scope - carry it with a block-local LET so the
        // caller's own scope is not clobbered and stays restorable (matching the dbt-project path).
        resultingStatements.Add(VariableCodeGenerationHelper.CreateScopeLetStatement(
            ResolveCallScope(context), "scope"));
        resultingStatements.Add(callStatement);

        // Restore variables captured before execution (nested orchestrations) before
        // running the post-processing tasks.
        GenerateCodeToRestoreVariablesFromControlTable(task, context, resultingStatements);

        return resultingStatements;
    }

    /// <summary>
    /// Picks the scope passed to a CALL statement. SSIS orchestrations scope their
    /// variables to the orchestration, so the source orchestration's scope is used;
    /// the current one is the fallback.
    /// </summary>
    private static string ResolveCallScope(IOrchestratorTaskTranslationContext context)
    {
        // This reads only the orchestration context, unlike CreateDbtProjectExecuteStatement,
        // which checks the translation context itself for variable definitions.
        var orchestrationContext = context.OrchestrationContext;
        if (orchestrationContext is SsisOrchestrationConversionContext ssisOrchestrationContext)
        {
            return ssisOrchestrationContext.VariableScope;
        }

        if (orchestrationContext is { AllDefinitions.Count: > 0 })
        {
            return orchestrationContext.AllDefinitions[0].Scope;
        }

        return orchestrationContext is not null
            ? SsisNameUtilities.RemoveDtsxSuffix(orchestrationContext.FileName)
            : context.OrchestratorName;
    }

    /// <summary>
    /// Adds the statements that read orchestration-scoped variables previously captured into
    /// the execution control table.
    /// Top-level tasks resolve their variables from the plain table and need no restore.
    /// </summary>
    private static void GenerateCodeToRestoreVariablesFromControlTable(
        SsisDataPipelineTask task,
        IOrchestratorTaskTranslationContext context,
        List<ISqlStatement> resultingStatements)
    {
        // For a top-level task nothing is appended, even when VariableToRestoreAfterExecution is
        // not empty.
        if (context.IsTopLevel(task.FullName))
        {
            return;
        }

        // Each captured variable gets one assignment statement, in collection order, which reads
        // its value back from the control table for the current orchestrator.
        foreach (EtlVariableDefinition variableDefinition in task.VariableToRestoreAfterExecution)
        {
            var callRetrieveVariable = VariableCodeGenerationHelper.CallToRetrieveVariableFromControlTable(
                variableDefinition,
                SsisToSnowflakeTypeMapper.Instance,
                context.OrchestratorName,
                applyCast: true);
            resultingStatements.Add(OrchestratorTaskTranslator<SsisDataPipelineTask, IOrchestratorTaskTranslationContext>.Sf.Stat(
                OrchestratorTaskTranslator<SsisDataPipelineTask, IOrchestratorTaskTranslationContext>.Sf.AssignStat(
                    OrchestratorTaskTranslator<SsisDataPipelineTask, IOrchestratorTaskTranslationContext>.Sql.SimpleName(variableDefinition.ConstantReference),
                    callRetrieveVariable),
                semicolon: true));
        }
    }

    private IReadOnlyCollection<ISqlStatement> CreateDbtProjectExecuteStatement(
        SsisDataPipelineTask task,
        string dataFlowName,
        IOrchestratorTaskTranslationContext context)
    {
        // When no definitions are found, the scope stays as the empty string and definesVariables
        // stays false.
        bool definesVariables = false;
        var variableScope = string.Empty;

        if(context is IContextWithVariables contextWithVariables)
        {
            definesVariables = contextWithVariables.AllDefinitions.Count > 0;
            // Only the first definition's scope is passed on, so every definition is assumed to
            // share that scope.
            variableScope = definesVariables ? contextWithVariables.AllDefinitions.First().Scope : string.Empty;
        }

        // A data flow that reads run values still needs the variable scope, even when the context
        // itself defines no variables. This fallback applies only when the first check found none.
        if (!definesVariables && context.OrchestrationContext is SsisOrchestrationConversionContext orchestrationContext
            && orchestrationContext.DataFlowsReadingRunValues.Contains(dataFlowName))
        {
            definesVariables = true;
            variableScope = orchestrationContext.VariableScope;
        }

        // The dbt project is named by the dataflow object name scoped by its package, so
        // dataflows that share a source name in different packages (the same dataflow executed
        // from several orchestrators) never collide. ExecutionIds and scope variables carry the
        // same scoped name, keeping the caller and the project's ETL_RUN_ID consistent.
        var scopedProjectName = SsisNameUtilities.DataFlowObjectName(
            AsSsisOrchestration(context)?.ScopedPackageName, dataFlowName);

        IReadOnlyList<string>? selectedModels = null;
        // The single-project setting is checked first, so it wins when both consolidation settings
        // are on.
        if (migrationDataService.ConsolidateAsSingleDbtProject)
        {
            // The task executes a single model of the single workload project: point DBT_PROJECT
            // at the workload project and select exactly its resource, fully qualified by its
            // package folder since the static subset cannot prove its package is unambiguous
            // across the parent packages sharing the project.
            scopedProjectName = workloadProjectNameProvider.ProjectFolderName;
            // The select clause is qualified by the package name, unlike the per-package branch
            // below, which selects by data flow name alone.
            selectedModels = [WorkloadDbtProjectNaming.DataFlowSelectClause(task.PackageName, dataFlowName)];
        }
        else if (migrationDataService.ConsolidateDbtProjects)
        {
            // The dataflow lives under its parent package's consolidated project and executes
            // only its selected model.
            scopedProjectName = ConsolidatedDbtProjectNaming.ProjectFolderName(task.PackageName);
            selectedModels = [ConsolidatedDbtProjectNaming.DataFlowSelectClause(dataFlowName)];
        }

        ISqlStatement resultingStatement = executeDbtProjectStatementGenerator.GenerateExecuteDbtProjectStatement(
            scopedProjectName,
            context,
            definesVariables,
            variableScope,
            selectClauses: selectedModels);

        // This path checks a different property from the script paths, which use
        // HasUnappliedPropertyExpressions. Here only the expressions outside the dbt models are
        // flagged.
        if (task.HasPropertyExpressionsOutsideDbtModels)
        {
            resultingStatement = AddTaskIssue(resultingStatement,
                IssueName.DataPipelineTaskUnappliedPropertyExpressionsAssessment, task, context);
        }

        List<ISqlStatement> resultingStatements =
        [
            OrchestratorTaskTranslator<SsisDataPipelineTask, IOrchestratorTaskTranslationContext>.Sf.Stat(resultingStatement, semicolon: true)
        ];

        // Restore variables captured before execution (nested orchestrations) before
        // running the post-processing tasks.
        GenerateCodeToRestoreVariablesFromControlTable(task, context, resultingStatements);

        return resultingStatements;
    }

    protected override void RegisterInitialAssessmentDetails(SsisDataPipelineTask task, IOrchestratorTaskTranslationContext context)
    {
        base.RegisterInitialAssessmentDetails(task, context);
        // Event handlers attached to the data flow are recorded in the assessment against this
        // task.
        RegisterEventHandlersInAssessment(task.EventHandlerTasks, context, task);
    }

    /// <summary>
    /// Returns null when the orchestration context is not an SSIS one, so callers use ?. and fall
    /// back to defaults.
    /// </summary>
    private static ISsisOrchestrationConversionContext? AsSsisOrchestration(
        IOrchestratorTaskTranslationContext context) => context.OrchestrationContext as ISsisOrchestrationConversionContext;
}
