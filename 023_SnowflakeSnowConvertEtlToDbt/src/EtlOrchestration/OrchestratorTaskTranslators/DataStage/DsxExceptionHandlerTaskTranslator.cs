/*
 * Turns a DataStage exception handler task into a Snowflake task whose body is an IF statement.
 * The condition is an EXISTS test over INFORMATION_SCHEMA.TASK_HISTORY for the current root task
 * and graph run. It checks whether the newest attempt of any handled task ended in FAILED. The
 * body holds the route tasks' statements, which are translated through the lazily resolved
 * translator registry. The base class drives the translation and calls the two overrides; the two
 * static helpers only build SQL syntax trees.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DataStage;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.DataStage;

/// <remarks>
/// Dsx Exception Handlers are transformed following these steps:
/// 1. The names of the handled tasks are collected from the orchestrator pipeline
/// 2. A conditional statement is added that checks the task history of the current task graph run: the condition holds if the latest attempt of any handled task failed
/// 3. The body of the conditional statement holds the translated tasks of the exception handler route
/// </remarks>
[Export("DsxToDbt", typeof(IOrchestratorTaskTranslator))]
[method: ImportingConstructor]
public class DsxExceptionHandlerTaskTranslator(
    IIssueCommentGenerator issueCommentGenerator,
    [Import("DataStageToDbt")] ISfCreateTaskEmitter createTaskEmitter,
    ITaskVariableWrapperService variableWrapperService,
    [Import("DsxToDbt")] Lazy<IOrchestratorTaskTranslatorRegistry> translatorRegistry
)
    : OrchestratorTaskToSfTaskTranslator<DsxExceptionHandlerTask, IOrchestratorTaskTranslationContext>(
        issueCommentGenerator,
        createTaskEmitter,
        variableWrapperService
    )
{
    private const string InformationSchemaName = "INFORMATION_SCHEMA";
    private const string RootTaskIdParameter = "ROOT_TASK_ID";
    private const string ResultLimitParameter = "RESULT_LIMIT";
    /// <summary>
    /// Passed as RESULT_LIMIT, so the history query returns at most this many rows for the root
    /// task.
    /// </summary>
    private const int MaxTaskHistoryRows = 10000;
    private const string CurrentRootTaskUuidKey = "CURRENT_ROOT_TASK_UUID";
    private const string CurrentGraphRunGroupIdKey = "CURRENT_TASK_GRAPH_RUN_GROUP_ID";
    private const string GraphRunGroupIdColumn = "GRAPH_RUN_GROUP_ID";
    private const string StateColumn = "STATE";
    private const string NameColumn = "NAME";
    private const string AttemptNumberColumn = "ATTEMPT_NUMBER";
    private const string FailedState = "FAILED";

    /// <summary>
    /// Builds the create-task statement through the base class and then attaches the
    /// DsxExceptionHandlerUnsupported issue. Every handler translated here therefore carries that
    /// issue.
    /// </summary>
    protected override Miberia.AnsiSql.AST.ISqlStatement CreateSqlStatement(
        DsxExceptionHandlerTask task,
        IOrchestratorTaskTranslationContext context
    ) => AddTaskIssue(GetCreateTaskStatement(task, context), IssueName.DsxExceptionHandlerUnsupported, task, context);

    protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(
        DsxExceptionHandlerTask task,
        IOrchestratorTaskTranslationContext context
    )
    {
        // Pipeline nodes are matched on Name against HandledStageIds, but the emitted value is the
        // upper-cased DdlIdentifierName. Upper-casing follows how Snowflake stores unquoted
        // identifiers, which is what the NAME column of TASK_HISTORY is compared with. The query
        // is lazy and is only enumerated when the IN list is built.
        var handledTaskNames = context
            .OrchestratorPipeline.Nodes.Select(node => node.Element)
            .Where(handled => task.HandledStageIds.Contains(handled.Name))
            .Select(handled => handled.DdlIdentifierName.ToUpperInvariant());

        // A separate traversal provider for the route. It reuses the context's assessment builder
        // and orchestrator name so that route findings are recorded against the same orchestrator.
        var traversalDetailsProvider = new OrchestratorTraversalDetailsProvider(
            context.OrchestratorAssessmentBuilder,
            new(),
            context.OrchestratorName
        );

        // Returns exactly one statement. Of the registry's translations, only SfCreateTask results
        // are kept, and only their inner Statement goes into the IF body; any other translation
        // output is left out.
        return
        [
            Sql.StatementWithTermination(
                Sql.IfStatement(
                    BuildHandledTaskFailed(handledTaskNames),
                    translatorRegistry.Value.TranslateTasksToSnowflakeSql(
                            task.RouteTasks,
                            context.OrchestrationContext,
                            traversalDetailsProvider
                        )
                        .OfType<SfCreateTask>()
                        .Select(routeTask => routeTask.Statement)
                        .ToArray()
                ),
                true
            ),
        ];
    }

    /// <summary>
    /// Produces roughly (EXISTS (SELECT 1 FROM TABLE(INFORMATION_SCHEMA.TASK_HISTORY(ROOT_TASK_ID
    /// =&gt; ..., RESULT_LIMIT =&gt; 10000)) WHERE ... QUALIFY ...)).
    /// </summary>
    private static SqlExpr BuildHandledTaskFailed(IEnumerable<string> handledTaskNames)
    {
        // The root task UUID is read at run time, so the history covers the task graph that the
        // generated task runs in.
        var selectLiteral = Sql.FunctionExpr(
            Sql.QualifiedNameExpr(Sql.SingleNameExpr(InformationSchemaName), Sql.SingleNameExpr("TASK_HISTORY")),
            Sql.ArgumentList(
                Sequence.Create<SqlArgumentBase, SqlComma>(
                    Sql.NamedArgument(
                        Sql.SimpleName(RootTaskIdParameter),
                        BuildTaskRuntimeInfo(CurrentRootTaskUuidKey)
                    ),
                    Sql.NamedArgument(Sql.SimpleName(ResultLimitParameter), Sql.LiteralExpr(MaxTaskHistoryRows))
                )
            )
        );
        var fromClause = Sql.FromClause(
            true,
            Sequence.Create<SqlFromElement, SqlComma>(
                Sql.TableFunctionFactor(Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(selectLiteral)))
            )
        );
        // Limits rows to the current graph run group, so failures from earlier runs of the same
        // graph do not match, and to the handled task names.
        var whereCondition = Sql.And(
            Sql.Eql(Sql.SingleNameExpr(GraphRunGroupIdColumn), BuildTaskRuntimeInfo(CurrentGraphRunGroupIdKey)),
            Sql.InPredicate(
                Sql.SingleNameExpr(NameColumn),
                Sql.ParenthesizedExpr(handledTaskNames.Select(name => Sql.LiteralExpr(Sql.Literal(name))).ToArray())
            )
        );
        // ROW_NUMBER() OVER (PARTITION BY NAME ORDER BY ATTEMPT_NUMBER DESC) numbers each task's
        // attempts newest first.
        var rowNumber = Sql.OverExpression(
                Sql.WindowNameOrSpecification(
                    Sql.WindowSpecification(
                        null,
                        Sql.WindowPartitionClause(
                            null,
                            Sequence.Create<SqlExpr, SqlComma>(Sql.SingleNameExpr(NameColumn))
                        ),
                        Sql.OrderBy(
                            Sequence.Create<SqlOrderByValue, SqlComma>(
                                Sql.OrderDirection(
                                    Sql.SingleNameExpr(AttemptNumberColumn),
                                    Sql.AscDescDirection(Direction.Desc),
                                    null
                                )
                            )
                        )
                    )
                )
            );
        var rowNumberFunction = Sql.CompositeFunction(
            Sql.SingleNameExpr("ROW_NUMBER"),
            Sql.ArgumentList(),
            Sequence.Create<ISqlPostFunction>(rowNumber)
        );
        // Keeps only the newest attempt per task, and only if it failed. Example: attempt 1 FAILED
        // and attempt 2 SUCCEEDED give attempt 2 row number 1, but its state is not FAILED, so
        // that task yields no row and does not trigger the handler.
        var filteredTaskHistory = Sql.Qualify(
            Sql.And(
                Sql.Eql(rowNumberFunction, Sql.LiteralExpr(Sql.Literal(1))),
                Sql.Eql(Sql.SingleNameExpr(StateColumn), Sql.LiteralExpr(Sql.Literal(FailedState)))
            )
        );
        // SELECT 1 is enough because only row existence is tested.
        var taskHistorySubquery = Sql.SelectBody(
            null,
            Sequence.Create<SqlExpr, SqlComma>(Sql.LiteralExpr(1)),
            Sequence.Create<SqlSelectBodyClause>(fromClause, Sql.WhereClause(whereCondition), filteredTaskHistory)
        );

        return Sql.ParenthesizedExpr(
            Sequence.Create<SqlExpr, SqlComma>(
                Sql.ExistsPredicate(Sql.SubQuery(Sql.Select(taskHistorySubquery), true, true))
            )
        );
    }

    /// <summary>
    /// Builds SYSTEM$TASK_RUNTIME_INFO('key'), which Snowflake evaluates inside the running task to
    /// return the requested runtime value.
    /// </summary>
    private static SqlExpr BuildTaskRuntimeInfo(string key) =>
        Sql.FunctionExpr(
            Sql.SingleNameExpr("SYSTEM$TASK_RUNTIME_INFO"),
            Sql.ArgumentList(
                Sequence.Create<SqlArgumentBase, SqlComma>(Sql.Argument(Sql.LiteralExpr(Sql.Literal(key))))
            )
        );
}
