/*
 * Translates a DataStage Terminator activity into a task body made of a single compound block. The
 * block declares a named exception, cancels ongoing executions of every other task in the
 * orchestrator pipeline, and then raises that exception. The whole block carries the ETFx0004
 * issue and is returned terminated with a semicolon.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DataStage;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.DataStage;

[Export("DsxToDbt", typeof(IOrchestratorTaskTranslator))]
public class DsxTerminatorActivityTaskTranslator : OrchestratorTaskToSfTaskTranslator<
    DsxTerminatorActivityTask,
    IOrchestratorTaskTranslationContext>
{
    /// <summary>
    /// The code and name are shared by the exception declaration and the raise statement, so
    /// changing one constant changes both places.
    /// </summary>
    private const int SequenceAbortedExceptionCode = -20001;
    private const string SequenceAbortedExceptionName = "sequence_aborted";
    private readonly IEtlOrchestrationLocation orchestrationLocation;

    [ImportingConstructor]
    public DsxTerminatorActivityTaskTranslator(
        IIssueCommentGenerator issueCommentGenerator,
        [Import("DataStageToDbt")] ISfCreateTaskEmitter createTaskEmitter,
        ITaskVariableWrapperService variableWrapperService,
        IEtlOrchestrationLocation orchestrationLocation)
        : base(issueCommentGenerator, createTaskEmitter, variableWrapperService)
    {
        this.orchestrationLocation = orchestrationLocation;
    }

    protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(
        DsxTerminatorActivityTask task,
        IOrchestratorTaskTranslationContext context)
    {
        // The terminator itself is excluded by reference, and the cancel statements follow the
        // order of the pipeline nodes.
        var cancelStatements = context.OrchestratorPipeline.Nodes
            .Select(node => node.Element)
            .Where(other => !ReferenceEquals(other, task))
            .Select(BuildCancelStatement)
            .ToList();

        // The raise is appended after all cancels, so every other task is cancelled before the
        // block fails.
        cancelStatements.Add(Sf.Stat(Sql.Raise(
            new ISqlRaiseOption[] { Sql.SingleNameExpr(SequenceAbortedExceptionName) }), semicolon: true));

        var exceptionDeclaration = Sf.ExceptionDeclaration(
            Sql.SimpleName(SequenceAbortedExceptionName),
            Sf.ExceptionData(
                SequenceAbortedExceptionCode,
                Sql.Literal(BuildMessage(task))));
        var declarations = Sql.DeclareStatement(
            true,
            Sql.DeclarationItemList(new SqlDeclarationItemWithSemiColon[]
            {
                Sql.DeclarationItemWithSemiColon(exceptionDeclaration)
            }));
        // The issue is attached to the compound block before it is wrapped in the terminated
        // statement.
        var compound = AddTaskIssue(
            Sf.CompoundStat(declarations, cancelStatements),
            Issues.SSC_EWI_ETFx0004,
            task,
            context);

        return [Sf.Stat(compound, semicolon: true)];
    }

    /// <summary>
    /// Uses FinalMessage when set, otherwise a default naming the sequence and the stage. Quotes
    /// are doubled for the SQL literal, so "It's done" becomes "It''s done".
    /// </summary>
    private static string BuildMessage(DsxTerminatorActivityTask task)
    {
        return (task.FinalMessage
                ?? $"DataStage sequence job {task.OrchestratorName} aborted by Terminator activity {task.StageName}")
            .Replace("'", "''");
    }

    /// <summary>
    /// Builds SELECT SYSTEM$USER_TASK_CANCEL_ONGOING_EXECUTIONS('schema.name'), terminated, where
    /// the argument is TaskSchema joined by a dot to the other task's DDL name, with quotes
    /// doubled.
    /// </summary>
    private ISqlStatement BuildCancelStatement(IOrchestratorTask other)
    {
        var otherTaskMessageName = (orchestrationLocation.TaskSchema + "." + other.DdlIdentifierName)
            .Replace("'", "''");
        return Sql.StatementWithTermination(
            Sql.Select(
                Sql.SelectBody(
                    null,
                    [
                        Sql.FunctionExpr(
                            Sql.SingleNameExpr("SYSTEM$USER_TASK_CANCEL_ONGOING_EXECUTIONS"),
                            Sql.ArgumentList(
                                Sql.Argument(Sql.LiteralExpr(Sql.Literal(otherTaskMessageName))))),
                    ])),
            true);
    }
}
