/*
 * Shared base for task translators whose output is a Snowflake task or, in stored-procedure mode,
 * inline statements. When the context is not a stored-procedure conversion, CreateSqlStatement
 * defers to the inherited CREATE TASK path. Otherwise the subclass's CreateTaskSqlStatement result
 * is wrapped in variable scope and boundary comments, then merged into one statement.
 * AddPostStatements puts link-condition guards ahead of the body and adds boundary comments around
 * the result. Assessment registration also records the task's successors.
 */
using System.Collections.Generic;
using System.Linq;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica;

public abstract class InfPcTaskToSfTaskTranslator<TOrchestratorTask> :
    OrchestratorTaskToSfTaskTranslator<TOrchestratorTask, IOrchestratorTaskTranslationContext>
    where TOrchestratorTask : IOrchestratorTask
{

    /// <summary>
    /// Kept here as well as passed to the base, because stored-procedure mode wraps the core
    /// statements itself.
    /// </summary>
    private readonly ITaskVariableWrapperService variableWrapperService;

    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    protected InfPcTaskToSfTaskTranslator(IIssueCommentGenerator issueCommentGenerator,
                                          ISfCreateTaskEmitter createTaskEmitter,
                                          ITaskVariableWrapperService variableWrapperService)
      : base(issueCommentGenerator, createTaskEmitter, variableWrapperService)
    {
        this.variableWrapperService = variableWrapperService;
    }

    protected override void RegisterInitialAssessmentDetails(TOrchestratorTask task, IOrchestratorTaskTranslationContext context)
    {
        base.RegisterInitialAssessmentDetails(task, context);
        InfPcOrchestratorSuccessorsHelper.RegisterSuccessors(task, context);
    }

    protected override ISqlStatement CreateSqlStatement(
     TOrchestratorTask task,
     IOrchestratorTaskTranslationContext context
     )
    {
        // If we're not generating a stored proc, delegate to the base translator
        if (context.OrchestrationContext is not InfPcOrchestrationConversionContext { IsGeneratingStoredProcedure: true })
        {
            // This branch is also taken when the orchestration context is null or of another type.
            return GetCreateTaskStatement(task, context);
        }

        // A task core can yield several statements; wrap all of them in the
        // same variable scope.
        var coreStatements = CreateTaskSqlStatement(task, context);
        var allStatements = variableWrapperService.WrapWithVariables(coreStatements, task, context).ToList();
        var taskBoundStatements = TaskBoundaryCommentHelper.AddContainerBoundaryComments(
            allStatements.AsReadOnly(),
            task.FullName).ToList();
        // A single statement is returned as-is; several statements are joined
        // into one compound statement.
        return taskBoundStatements.Count == 1
            ? taskBoundStatements[0]
            : Sf.Stat(Sql.CompoundStat(taskBoundStatements), true);
    }

    protected override IReadOnlyCollection<ISqlStatement> AddPostStatements(
     TOrchestratorTask task,
     IReadOnlyCollection<ISqlStatement> wrappedStatements,
     IOrchestratorTaskTranslationContext context)
    {
        // Link condition guard statements are emitted before the task body.
        var guardStatements = InfPcLinkConditionGuardBuilder.BuildGuardStatements(task, context).ToList();

        IReadOnlyCollection<ISqlStatement> statementsToReturn = wrappedStatements;
        if (guardStatements.Count > 0)
        {
            // The last guard statement carries the decision failure evaluation issue.
            var lastGuard = guardStatements[^1];
            // Only the final guard gets the issue; with two guards, index 1 is replaced by its
            // annotated copy.
            guardStatements[^1] = AddTaskIssue(lastGuard,
                                               IssueName.InformaticaPcWorkflowTaskNeedsDecisionFailureEvaluation,
                                               task,
                                               context);
            // Guards come first so they run before the wrapped task body.
            statementsToReturn = [.. guardStatements, .. wrappedStatements];
        }

        // Boundary comments are added even when there are no guards.
        return TaskBoundaryCommentHelper.AddContainerBoundaryComments(statementsToReturn, task.FullName);
    }
}
