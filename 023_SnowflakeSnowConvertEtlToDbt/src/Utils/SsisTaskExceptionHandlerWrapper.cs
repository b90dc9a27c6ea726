using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// SSIS failure branch wrapper for executable tasks that originate edges.
/// Emits a compound statement with an EXCEPTION WHEN OTHER handler that logs the failure
/// and forwards execution along the source task's failure edges.
/// </summary>
public static class SsisTaskExceptionHandlerWrapper
{
    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    public static ISqlStatement? WrapStatementsWithExceptionHandler(
        IEnumerable<ISqlStatement> statements,
        IOrchestratorTask? task,
        IOrchestratorTaskTranslationContext? context = null)
    {
        // Without a task there is nothing to name in the log or route on failure, so no wrapper is
        // produced.
        if (task is null)
        {
            return null;
        }

        // With a context, tasks that neither originate a completion edge nor have failure tracked
        // keep their statements unwrapped; null signals that to the caller.
        if (context is not null && !CatchesFailure(task, context))
        {
            return null;
        }

        // Materialized once because the sequence may be lazy and is placed in the compound block
        // below.
        var statementsArray = statements.ToArray();

        // Called before the handler is built so its statements and whether flag declarations are
        // needed come from one decision.
        var (needsOnErrorFlags, onErrorStatements) = SsisOnErrorHandlerWrapper.CompletionFlagHandling(context, task);

        // Build handler body: optionally log failure, then dispatch along ErrorFlow edges
        var handlerStatements = new List<ISqlStatement>();

        // Log the error (SnowConvert assumption: an executable that originates an edge logs its
        // failure). Always logged when no context is available, e.g. standalone callers in tests.
        if (context is null || HasCompletionEdge(task, context))
        {
            var logCall = Sql.FunctionExpr(
                    Sql.SingleNameExpr("SYSTEM$LOG"),
                    Sql.ArgumentList(
                        new SqlArgument[]
                        {
                            Sql.Argument(Sql.LiteralExpr("ERROR")),
                            Sql.Argument(Sql.LiteralExpr(task.Name + " failure: "))
                        }
                    )
                );
            handlerStatements.Add(
                Sql.StatementWithTermination(
                    logCall,
                    semicolon: true
                ));
        }

        // Status is set to FAILURE before the on-error statements run, so routes that follow can
        // read it.
        if (context is not null)
        {
            var statusVariable = SsisPrecedenceStatusTracker.StatusVariable(task, context);
            if (statusVariable is not null)
            {
                handlerStatements.Add(SsisPrecedenceStatusTracker.SetStatus(statusVariable, "FAILURE"));
            }
        }

        handlerStatements.AddRange(onErrorStatements);

        var exceptionOther = Sf.ExceptionOther();
        var exceptionHandler = Sql.ExceptionHandler(
            when: true,
            condition: Sequence.Create<SqlExceptionCondition, SqlComma>(exceptionOther),
            then: true,
            statements: handlerStatements.ToArray()
        );

        var exceptionSection = Sql.ExceptionHandlerSection(
            declareOrException: DeclareOrExceptionKeyword.Exception,
            exceptionActionHandler: null,
            @for: false,
            exceptionHandlers: new[] { exceptionHandler }
        );

        // Flag declarations go in the compound block's declare section only when the on-error
        // handling uses them.
        var onErrorDeclarations = needsOnErrorFlags ? SsisOnErrorHandlerWrapper.CreateFlagDeclarations() : null;

        return Sf.Stat(
            Sf.CompoundStat(
                onErrorDeclarations,
                statementsArray,
                exceptionSection
            ),
            semicolon: true
        );
    }

    /// <summary>
    /// A task catches failure when it starts a completion edge or the status tracker follows its
    /// outcome.
    /// </summary>
    public static bool CatchesFailure(IOrchestratorTask task, IOrchestratorTaskTranslationContext context) =>
        HasCompletionEdge(task, context) ||
        SsisPrecedenceStatusTracker.CatchesFailure(task, context);

    public static bool HasCompletionEdge(IOrchestratorTask task, IOrchestratorTaskTranslationContext context) =>
        context.GetEdgesWithSource(task.FullName).Any(Dag.SSISOrchestratorDagBuilder.IsCompletion);
}
