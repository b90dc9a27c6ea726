/*
 * Translates a DataStage job activity into the body statements of a Snowflake task. For the
 * Snowflake Scripting target it emits a scope declaration and a call to the job's procedure.
 * Otherwise it builds an execute-dbt-project call, switching to the consolidated project and
 * adding a data flow select clause when the context carries a consolidation scope. When the
 * sequence has parameter sets, or the activity has its own scope, the call runs in a dedicated
 * scope, and own-scope activities first get load and assignment statements. Issues from the
 * activity's parameter plan are attached to the final call.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DataStage;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.DataStage;

[Export("DsxToDbt", typeof(IOrchestratorTaskTranslator))]
public class DsxJobActivityTaskTranslator : OrchestratorTaskToSfTaskTranslator<
    DsxJobActivityTask,
    IOrchestratorTaskTranslationContext>
{
    private readonly IExecuteDbtProjectStatementGenerator executeDbtProjectGenerator;
    private readonly EtlOutputTarget outputTarget;

    [ImportingConstructor]
    public DsxJobActivityTaskTranslator(
        IIssueCommentGenerator issueCommentGenerator,
        [Import("DataStageToDbt")] ISfCreateTaskEmitter createTaskEmitter,
        ITaskVariableWrapperService variableWrapperService,
        IExecuteDbtProjectStatementGenerator executeDbtProjectGenerator,
        [Import("DataStageOutputTarget")] EtlOutputTarget outputTarget)
        : base(issueCommentGenerator, createTaskEmitter, variableWrapperService)
    {
        this.executeDbtProjectGenerator = executeDbtProjectGenerator;
        this.outputTarget = outputTarget;
    }

    protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(
        DsxJobActivityTask task,
        IOrchestratorTaskTranslationContext context)
    {
        // The Scripting target returns early, so none of the dbt, consolidation or parameter-plan
        // logic below applies to it.
        if (outputTarget == EtlOutputTarget.SnowflakeScripting)
        {
            return
            [
                VariableCodeGenerationHelper.CreateScopeLetStatement(context.OrchestratorName, "scope"),
                EtlPipelineProcedureBuilder.EmitCall(DsxNameUtilities.FormatJobProcedureName(task.JobName))
            ];
        }

        // The project defaults to the job's own name and is replaced only when a consolidation
        // scope is present.
        var projectName = task.JobName;
        IReadOnlyList<string>? extraSelectClauses = null;
        // Matches only a DataStage context whose ConsolidationScope is non-null; other context
        // types keep the job name and no extra select clause.
        if (context is DsxOrchestratorTaskTranslationContext
            {
                ConsolidationScope: { } consolidationScope
            })
        {
            var dataFlowName = consolidationScope.ResolveJobName(task.JobName);
            projectName = consolidationScope.ProjectName;
            extraSelectClauses = [ConsolidatedDbtProjectNaming.DataFlowSelectClause(dataFlowName)];
        }

        var statements = new List<ISqlStatement>();
        // True only when an orchestration context exists and the builder finds at least one
        // parameter set definition for this sequence.
        var executingSequenceHasParameterSet =
            context.OrchestrationContext is { } orchestratorContext
            && DsxSequenceParameterSetDefinitionBuilder
                .ForSequence(orchestratorContext.AllDefinitions, context.OrchestratorName)
                .Count > 0;
        var sequencePlan =
            (context.OrchestrationContext as DsxOrchestrationConversionContext)
            ?.FindParameterPlan(context.OrchestratorName);
        // Null when there is no sequence plan or the plan has no entry under this task's name.
        var activityPlan =
            sequencePlan?.Activities.TryGetValue(task.Name, out var foundActivityPlan) == true
                ? foundActivityPlan
                : null;

        // Stays empty when neither condition below holds. An own-scope activity overrides the
        // sequence name: for a sequence with parameter sets and an activity plan with Scope "X",
        // the call gets "X".
        var dedicatedScope = string.Empty;
        if (executingSequenceHasParameterSet)
        {
            dedicatedScope = context.OrchestratorName;
        }

        // Scope load and assignment statements are added before the call, so they appear ahead of
        // it in the task body.
        if (sequencePlan is not null && activityPlan?.UsesOwnScope == true)
        {
            dedicatedScope = activityPlan.Scope;
            statements.AddRange(CreateOwnScopeStatements(sequencePlan, activityPlan));
        }

        var call = executeDbtProjectGenerator.GenerateExecuteDbtProjectStatement(
            projectName,
            context,
            executingSequenceHasParameterSet,
            dedicatedScope,
            target: "dev",
            selectClauses: extraSelectClauses);
        // The generator gives a bare statement, and the terminated form is applied here.
        call = Sf.Stat(call, semicolon: true);

        statements.Add(AddActivityIssues(call, activityPlan, task, context));

        return statements;
    }

    /// <summary>
    /// Emits the load statements for the activity's scope across the sequence's set names, followed
    /// by one update call per assignment that sets a field to its literal value.
    /// </summary>
    private static IEnumerable<ISqlStatement> CreateOwnScopeStatements(
        DsxSequenceParameterPlan sequencePlan,
        DsxActivityParameterPlan activityPlan)
    {
        var statements = new List<ISqlStatement>();
        statements.AddRange(DsxSequenceScopeStatements.CreateLoadStatements(
            activityPlan.Scope,
            sequencePlan.SetNames));
        foreach (var assignment in activityPlan.Assignments)
        {
            var (fieldName, value) = assignment;
            statements.Add(VariableCodeGenerationHelper.CreateUpdateControlVariableToLiteralCall(
                fieldName,
                activityPlan.Scope,
                value));
        }

        return statements;
    }

    /// <summary>
    /// Without a plan the statement is returned as is. Otherwise the statement is passed through
    /// each AddTaskIssue call in turn, so every issue accumulates on the same statement.
    /// </summary>
    private ISqlStatement AddActivityIssues(
        ISqlStatement statement,
        DsxActivityParameterPlan? activityPlan,
        DsxJobActivityTask task,
        IOrchestratorTaskTranslationContext context)
    {
        if (activityPlan is null)
        {
            return statement;
        }

        // Each selected value file adds ETFx0005 with the parameter name and the file.
        foreach (var (parameterName, valueFile) in activityPlan.SelectedValueFiles)
        {
            statement = AddTaskIssue(
                statement,
                Issues.SSC_EWI_ETFx0005,
                task,
                context,
                parameterName,
                valueFile);
        }

        // Each unsupported binding adds ETFx0003 with its text joined as, for example, Name "P"
        // and Expression "X+1" giving "P = X+1".
        foreach (var binding in activityPlan.UnsupportedBindings)
        {
            statement = AddTaskIssue(
                statement,
                Issues.SSC_EWI_ETFx0003,
                task,
                context,
                binding.Name + " = " + binding.Expression);
        }

        return statement;
    }
}
