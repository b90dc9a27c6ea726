/*
 * Translates an SSIS For Loop container into Snowflake SQL statements. The container's nested
 * tasks are converted first. When the container has loop expressions, its init, assign and eval
 * expressions become an initial assignment and a WHILE loop whose body runs the nested tasks and
 * then the step assignment. If there are no loop expressions, or the step or condition cannot be
 * translated, the nested tasks are instead wrapped in a block flagged as missing iteration logic.
 * Output for a container that is not top level is also flagged with a container issue.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;

[Export("SsisToDbt", typeof(IOrchestratorTaskTranslator))]
public class SsisForLoopContainerTaskTranslator : SsisExecutableToSfTaskTranslator<SsisForLoopContainerTask, IOrchestratorTaskTranslationContext>
{
    /// <summary>
    /// Converts the container's child tasks into SQL statements that become the loop body or the
    /// fallback block.
    /// </summary>
    private IEmbeddedOrchestrationTasksConverter embeddedTasksConverter { get; }
    
    [ImportingConstructor]
    public SsisForLoopContainerTaskTranslator(
        IIssueCommentGenerator issueCommentGenerator,
        [Import("SsisToDbt")] ISfCreateTaskEmitter createTaskEmitter,
        ITaskVariableWrapperService variableWrapperService,
        [Import("SsisToDbt")] IEmbeddedOrchestrationTasksConverter embeddedTasksConverter)
        : base(issueCommentGenerator, createTaskEmitter, variableWrapperService)
    {
        this.embeddedTasksConverter = embeddedTasksConverter;
    }
    
    protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(
        SsisForLoopContainerTask task,
        IOrchestratorTaskTranslationContext context)
    {
        // The reload count is read before the nested tasks are converted, so the check at the loop
        // branch sees only increases made by converting this container's children.
        var isTopLevel = context.IsTopLevel(task.Name);
        var orchestrationContext = context.OrchestrationContext as SsisOrchestrationConversionContext;
        var beforeCount = orchestrationContext?.VariableReloadCount ?? 0;
        
        var convertedNestedTasks = embeddedTasksConverter.
            TranslateTasksToSnowflakeSql(task, context, false)
            .ToList();

        if (task.HasLoopExpressions)
        {
            // True only when the orchestration context is an SsisOrchestrationConversionContext
            // and its count grew during nested conversion, e.g. 2 before and 3 after gives true;
            // equal counts give false.
            var savesLoopVariable = orchestrationContext != null &&
                                    orchestrationContext.VariableReloadCount > beforeCount;

            return CreateWhileLoopStatements(task, context, convertedNestedTasks, isTopLevel, savesLoopVariable);
        }

        return CreateFallbackStatements(task, context, convertedNestedTasks, isTopLevel);
    }

    protected override void RegisterInitialAssessmentDetails(
        SsisForLoopContainerTask task, 
        IOrchestratorTaskTranslationContext context)
    {
        base.RegisterInitialAssessmentDetails(task, context);
        // Event handler tasks are added to the assessment after the base registration.
        RegisterEventHandlersInAssessment(task.EventHandlerTasks, context, task);
    }

    private IReadOnlyCollection<ISqlStatement> CreateWhileLoopStatements(
        SsisForLoopContainerTask task,
        IOrchestratorTaskTranslationContext context,
        List<ISqlStatement> convertedNestedTasks,
        bool isTopLevel,
        bool savesLoopVariable)
    {
        var whileStatements = new List<ISqlStatement>();
        // FORLOOP Container while loop implementation
        if (!string.IsNullOrWhiteSpace(task.InitExpression))
        {
            // A null result for the init expression adds nothing here and does not trigger the
            // fallback path, unlike the step expression below.
            whileStatements.AddRange(
                CreateAssignmentFromForLoopExpression(task.InitExpression, context, savesLoopVariable)
                ?? System.Array.Empty<ISqlStatement>());
        }
        
        // The body copies the nested statements so the step assignment is appended after them,
        // running at the end of each iteration.
        var bodyStatements = new List<ISqlStatement>(convertedNestedTasks);
        if (!string.IsNullOrWhiteSpace(task.AssignExpression))
        {
            var stepStatements = CreateAssignmentFromForLoopExpression(task.AssignExpression, context, savesLoopVariable);
            if (stepStatements is null)
            {
                // An untranslatable step abandons the whole loop, including any init statements
                // already built.
                return CreateFallbackStatements(task, context, convertedNestedTasks, isTopLevel);
            }
            bodyStatements.AddRange(stepStatements);
        }
        
        // The condition is translated last; a null result also discards the init and body built so
        // far.
        var testExpr = TranslateForLoopExpression(task.EvalExpression, context);
        if (testExpr is null)
        {
            return CreateFallbackStatements(task, context, convertedNestedTasks, isTopLevel);
        }

        var condition = Sql.ParenthesizedBooleanValueExpression(testExpr);
        var loopBody = Sql.LoopBody(new Sequence<ISqlStatement>(bodyStatements));
        var whileStat = Sql.While(condition, loopBody);

        whileStatements.Add(
            Sql.StatementWithTermination(whileStat)
        );

        // Top-level loops return their statements unwrapped; nested ones are placed in one
        // terminated compound block carrying the container issue.
        if (isTopLevel)
        {
            return whileStatements;
        }
            
        var blockStatement = Sql.CompoundStat(new Sequence<ISqlStatement>(whileStatements));
        var blockWithIssues = Sql.StatementWithTermination(blockStatement);
        return
        [
            AddTaskIssue(blockWithIssues, IssueName.ContainerWithPriority, task, context,
                "FORLOOP", task.Name)
        ];
    }
    
    private IReadOnlyCollection<ISqlStatement> CreateFallbackStatements(
        SsisForLoopContainerTask task,
        IOrchestratorTaskTranslationContext context,
        List<ISqlStatement> convertedNestedTasks,
        bool isTopLevel)
    {
        // The nested statements are kept but run once inside a block, with the loop logic reported
        // as a missing dependency.
        var blockStatement = Sql.CompoundStat(new Sequence<ISqlStatement>(convertedNestedTasks));
        var blockWithIssues = Sql.StatementWithTermination(blockStatement);
        var blockWithMissingSupportIssue = AddTaskIssue(blockWithIssues, IssueName.MissingDependency,
            task, context, "'FORLOOP CONTAINER ITERATION LOGIC'");
            
        if (isTopLevel)
        {
            return [blockWithMissingSupportIssue];
        }
            
        return
        [
            AddTaskIssue(blockWithMissingSupportIssue, IssueName.ContainerWithPriority, task,
                context,
                "FORLOOP", task.Name)
        ];
    }

    private IReadOnlyList<ISqlStatement> CreateAssignmentFromForLoopExpression(
        string expression,
        IOrchestratorTaskTranslationContext context,
        bool saveToControlTable)
    {
        // Splits at the first '=': for "@i = @i + 1" the target is "@i" and the raw value "@i +
        // 1"; the target becomes "User::i" before conversion to a dbt constant reference.
        var assignmentIndex = expression.IndexOf('=');
        if (assignmentIndex < 0)
        {
            // No '=' gives an empty list rather than null, so callers treat it as nothing to
            // assign and do not fall back.
            return System.Array.Empty<ISqlStatement>();
        }

        var targetVariable = expression.Substring(0, assignmentIndex).Trim();
        var rawValue = expression.Substring(assignmentIndex + 1).Trim();
        var sqlVariableName = SsisVariableReferenceUtils.ConvertToDbtConstantReference(targetVariable.Replace("@","User::"));

        var translatedValue = TranslateForLoopExpression(rawValue, context);
        // An untranslatable value yields null so the caller can decide how to proceed.
        if (translatedValue == null)
        {
            return null;
        }
        
        var assignStat = Sf.AssignStat(Sql.SimpleName(sqlVariableName), translatedValue);
        var assignStatWithTermination = Sql.StatementWithTermination(assignStat);

        if (!saveToControlTable)
        {
            return [assignStatWithTermination];
        }
        
        // When saving is requested, a control-table update follows the assignment if one is
        // emitted; a null result leaves only the assignment.
        var controlTableUpdate = SsisForEachVariableAssignmentUtils.TryEmitControlTableUpdate(
            sqlVariableName, context);
        
        return controlTableUpdate is null
            ? [assignStatWithTermination]
            : [assignStatWithTermination, controlTableUpdate];
    }

    private SqlExpr TranslateForLoopExpression(string expression, IOrchestratorTaskTranslationContext context)
    {
        var sqlExpression = SsisVariableReferenceUtils.ConvertAtVariableRefsToSsisExprFormat(expression);

        // @-style references are first rewritten to SSIS expression format; the issue callback
        // returns the compound unchanged, ignoring the issue name and arguments.
        return SsisExpressionHelper
            .TranslateExpressionForControlFlow(sqlExpression, context.OrchestrationContext,
                (compound, issueName, args) => compound);
    }
}
