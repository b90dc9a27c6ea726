/*
 * Base class for SSIS foreach loop translators. CreateTaskSqlStatement converts the nested tasks
 * and then does one of two things: it inlines them when ShouldCollapseLoop allows it, or it builds
 * an optional pre-cursor statement, an optional cursor declaration and a FOR loop over the cursor.
 * Top-level tasks return the statements directly, while nested ones are wrapped in a compound
 * block tagged with an issue. The cursor and row-variable names both derive from
 * DdlIdentifierName, so subclass overrides and the generated loop refer to the same identifiers.
 */
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;

public abstract class SsisForEachLoopContainerTaskTranslatorBase<TTask, TContext>(
    IIssueCommentGenerator issueCommentGenerator,
    ISfCreateTaskEmitter createTaskEmitter,
    ITaskVariableWrapperService variableWrapperService,
    IEmbeddedOrchestrationTasksConverter embeddedTasksConverter)
    : SsisExecutableToSfTaskTranslator<TTask, TContext>(issueCommentGenerator, createTaskEmitter, variableWrapperService, null, null)
    where TTask : SsisForEachLoopContainerTask
    where TContext : IOrchestratorTaskTranslationContext
{
    protected abstract ISqlStatement GetPreCursorStatements(TTask task, TContext context);

    protected abstract ISqlStatement GetCursorDeclaration(TTask task, TContext context);

    protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(TTask task, TContext context)
    {
        // The same flag is passed to the converter, so the nested tasks are translated to match
        // whether a loop will surround them.
        var shouldCollapseLoop = ShouldCollapseLoop(task, context);

        var convertedNestedTasks = embeddedTasksConverter.TranslateTasksToSnowflakeSql(task, context, shouldCollapseLoop).ToList();

        var statements = new List<ISqlStatement>();

        if (shouldCollapseLoop)
        {
            statements.AddRange(convertedNestedTasks);
        }
        else
        {
            var preStatements = GetPreCursorStatements(task, context);
            var cursorDeclaration = GetCursorDeclaration(task, context);
            var forLoop = GetForLoopStatement(task, context, convertedNestedTasks);

            // Subclasses may return null for either hook to leave that statement out, but the FOR
            // loop is always added.
            if (preStatements is not null)
                statements.Add(preStatements);
            if (cursorDeclaration is not null)
                statements.Add(cursorDeclaration);
            statements.Add(forLoop);
        }

        // A top-level task returns its statements unwrapped.
        if (context.IsTopLevel(task.Name))
        {
            return statements;
        }

        // A nested loop is wrapped so its several statements form one terminated block inside the
        // parent.
        var compoundStatement = Sql.StatementWithTermination(Sql.CompoundStat(statements), true);

        // Tags the block with the ContainerWithPriority issue, passing "FOREACHLOOP" and the task
        // name.
        return [AddTaskIssue(compoundStatement, IssueName.ContainerWithPriority, task, context, "FOREACHLOOP", task.Name)];
    }

    /// <summary>
    /// By default the loop is never collapsed; subclasses override this to inline the nested tasks
    /// instead.
    /// </summary>
    protected virtual bool ShouldCollapseLoop(TTask task, TContext context)
    {
        return false;
    }

    protected override void RegisterInitialAssessmentDetails(TTask task, IOrchestratorTaskTranslationContext context)
    {
        base.RegisterInitialAssessmentDetails(task, context);

        // Event handler tasks attached to the loop are registered in the assessment along with the
        // loop itself.
        RegisterEventHandlersInAssessment(task.EventHandlerTasks, context, task);
    }

    protected virtual ISqlStatement GetForLoopStatement(TTask task, TContext context, List<ISqlStatement> convertedNestedTasks)
    {
        var cursorName = GetCursorName(task);
        var rowVariableName = GetRowVariableName(task);

        var bodyStatements = GetForLoopBodyStatements(task, context, convertedNestedTasks);

        return GenerateForLoopStructure(cursorName, rowVariableName, bodyStatements);
    }

    /// <summary>
    /// The default body is the converted nested tasks, unchanged.
    /// </summary>
    protected virtual List<ISqlStatement> GetForLoopBodyStatements(TTask task, TContext context, List<ISqlStatement> convertedNestedTasks)
    {
        return convertedNestedTasks;
    }

    /// <summary>
    /// For example, a cursor named "L_cursor" and a row variable named "L_row" produce FOR L_row IN
    /// L_cursor DO ... END FOR, with bodyStatements inside.
    /// </summary>
    protected ISqlStatement GenerateForLoopStructure(string cursorName, string rowVariableName, List<ISqlStatement> bodyStatements)
    {
        // FOR rowVariable IN cursor DO ... END FOR
        var rowVariableRef = Sql.SimpleName(rowVariableName);
        var cursorRef = Sql.SimpleName(cursorName);
        var forCursorBody = Sf.ForCursorBody(cursorRef);
        var namesList = Sql.NameList([rowVariableRef]);
        var forDoBody = Sql.ForDoLoopBody(bodyStatements, true);
        var forStatement = Sql.ForStatement(AsInKeyword.In, forCursorBody, forDoBody, namesList);

        return Sf.Stat(forStatement, true);
    }

    /// <summary>
    /// For example, a DdlIdentifierName of "L" gives "L_cursor". The cursor declaration and the FOR
    /// loop must both use this method so the names match.
    /// </summary>
    protected string GetCursorName(TTask task)
    {
        return task.DdlIdentifierName + "_cursor";
    }

    /// <summary>
    /// For example, "L" gives "L_row", the name that body statements use to read the current row's
    /// fields.
    /// </summary>
    protected string GetRowVariableName(TTask task)
    {
        return task.DdlIdentifierName + "_row";
    }
}
