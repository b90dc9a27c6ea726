/*
 * Generates Snowflake scripting that records the outcome of SSIS executables in string status
 * variables, so that precedence constraints can gate the tasks that follow. Tracked starts from
 * the caught nodes and adds every node reachable from them. TrackBody then wraps a body's
 * statements in one compound block that declares the status variables and, if asked, an exception
 * raised afterwards when any caught node ended in FAILURE. StatusVariable, Condition and SetStatus
 * serve single tasks: a task writes its own variable and is guarded by checks on its tracked
 * predecessors' variables. Each public entry except SetStatus relies on the same Tracked and
 * HasSuccessor rules, so the names they emit match the variables TrackBody declares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;

public static class SsisPrecedenceStatusTracker
{
    public const string Success = "SUCCESS";
    public const string Failure = "FAILURE";

    private const string StatusPrefix = "ssis_status_";
    private const string FailedException = "ssis_executable_failed";
    private const int FailedExceptionCode = -20001;

    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// True only for a task inside the body whose outgoing edges include an expression-only
    /// constraint but no completion constraint.
    /// </summary>
    public static bool CatchesFailure(
        IOrchestratorTask task,
        IOrchestratorTaskTranslationContext context)
    {
        return IsInBody(task, context)
            && IsCaught(context.OrchestratorPipeline!, task.FullName);
    }

    /// <summary>
    /// The filter matches the one TrackBody uses to declare variables, so a non-null name is always
    /// declared; null means the task must not write a status.
    /// </summary>
    public static string? StatusVariable(
        IOrchestratorTask task,
        IOrchestratorTaskTranslationContext context)
    {
        var pipeline = context.OrchestratorPipeline!;
        if (!IsInBody(task, context)
            || !Tracked(pipeline).Contains(task.FullName)
            || !HasSuccessor(pipeline, task.FullName))
        {
            return null;
        }

        return VariableName(task);
    }

    /// <summary>
    /// Null when the task has no incoming edge from a tracked node. Otherwise each such edge adds
    /// one check, joined by AND; e.g. a success edge from A and a failure edge from B give A =
    /// SUCCESS AND B = FAILURE.
    /// </summary>
    public static SqlExpr? Condition(
        IOrchestratorTask task,
        IOrchestratorTaskTranslationContext context)
    {
        if (!IsInBody(task, context))
        {
            return null;
        }

        var pipeline = context.OrchestratorPipeline!;
        var tracked = Tracked(pipeline);
        SqlExpr? condition = null;
        foreach (var edge in pipeline.Edges.Where(edge =>
            SSISOrchestratorDagBuilder.IsEdgeTo(edge, task.FullName) && tracked.Contains(edge.From.Id)))
        {
            condition = condition.AndIfPresent(EdgeCondition(edge));
        }

        return condition;
    }

    /// <summary>
    /// Builds a terminated assignment of the status text as a string literal to the named variable.
    /// </summary>
    public static ISqlStatement SetStatus(string variable, string status)
    {
        var value = Sql.LiteralExpr(Sql.Literal(status));
        return Sql.StatementWithTermination(
            Sf.AssignStat(Sql.SimpleName(variable), value));
    }

    public static IEnumerable<ISqlStatement> TrackBody(
        DagPipeline<IOrchestratorTask> pipeline,
        string bodyName,
        bool raisesFailure,
        IEnumerable<ISqlStatement> statements,
        IOrchestrationConversionContext context)
    {
        var tracked = Tracked(pipeline);
        // With no caught node nothing needs tracking, so the statements come back unchanged and no
        // block is built.
        if (tracked.Count == 0)
        {
            return statements;
        }

        // Only tracked nodes with a successor get a variable, since nothing reads the status of a
        // node with no outgoing edge.
        var headers = pipeline.Nodes.Where(node =>
            tracked.Contains(node.Id) && HasSuccessor(pipeline, node.Id))
            .Select(node => DeclareStatus(VariableName(node.Element)))
            .ToList();
        if (raisesFailure)
        {
            headers.Add(DeclareFailedException(bodyName));
        }

        headers.AddRange(statements);

        if (raisesFailure)
        {
            // This list is never empty here: tracked is seeded only from caught nodes, so
            // Aggregate without a seed has at least one item. Each caught node has an outgoing
            // edge, so its variable is declared above.
            var failureExpressions = pipeline.Nodes
                .Where(node => IsCaught(pipeline, node.Id))
                .Select(node => Sql.Eql(
                    StatusReference(node.Element),
                    Sql.LiteralExpr(Sql.Literal(Failure)))).ToList();
            var failureCondition = failureExpressions.Aggregate<SqlExpr>((left, right) => Sql.Or(left, right));
            var raise = Sql.Raise(new ISqlRaiseOption[]
            {
                Sql.SingleNameExpr(FailedException)
            });
            // Runs after all body statements, so the successors of expression constraints finish
            // before the failure is raised.
            headers.Add(Sql.StatementWithTermination(Sql.IfStatement(
                Sql.ParenthesizedBooleanValueExpression(failureCondition),
                SsisOnErrorHandlerWrapper.MarkReportedBeforeRaise(context)
                    .Append(Sql.StatementWithTermination(raise))
                    .ToArray())));
        }

        // A single compound statement keeps the declarations in scope for every statement and for
        // the final check.
        return [Sf.Stat(Sql.CompoundStat(headers))];
    }

    private static bool IsInBody(
        IOrchestratorTask task,
        IOrchestratorTaskTranslationContext context)
    {
        if (context.OrchestratorPipeline is null)
        {
            return false;
        }
        // A top-level task counts as inside the body unless the context is a control-flow context
        // whose IsReusablePackage is false. Nested tasks always count.
        if (context.IsTopLevel(task.FullName))
        {
            return context is not SsisControlFlowTaskTranslationContext
            {
                IsReusablePackage: false
            };
        }

        return true;
    }

    private static bool HasSuccessor(
        DagPipeline<IOrchestratorTask> pipeline,
        string id)
    {
        return pipeline.Edges.Any(edge => SSISOrchestratorDagBuilder.IsEdgeFrom(edge, id));
    }

    private static bool IsCaught(DagPipeline<IOrchestratorTask> pipeline, string id)
    {
        var outgoing = pipeline.Edges.Where(edge => SSISOrchestratorDagBuilder.IsEdgeFrom(edge, id)).ToList();
        return outgoing.Any(SSISOrchestratorDagBuilder.IsExpressionOnly)
            && !outgoing.Any(SSISOrchestratorDagBuilder.IsCompletion);
    }

    /// <summary>
    /// Breadth-first walk over outgoing edges. Add returning false skips nodes already seen, so
    /// cycles and shared successors do not loop. Ids compare case-insensitively.
    /// </summary>
    private static HashSet<string> Tracked(DagPipeline<IOrchestratorTask> pipeline)
    {
        var tracked = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var queue = new Queue<string>(
            pipeline.Nodes.Where(node => IsCaught(pipeline, node.Id)).Select(node => node.Id));
        while (queue.TryDequeue(out var id))
        {
            if (!tracked.Add(id))
            {
                continue;
            }

            foreach (var edge in pipeline.Edges.Where(edge => SSISOrchestratorDagBuilder.IsEdgeFrom(edge, id)))
            {
                queue.Enqueue(edge.To.Id);
            }
        }

        return tracked;
    }

    /// <summary>
    /// Expression-only and completion edges only need the predecessor to have run, whatever its
    /// outcome. A non-null status shows this, because variables start as NULL.
    /// </summary>
    private static SqlExpr EdgeCondition(DagEdge<IOrchestratorTask> edge)
    {
        var reference = StatusReference(edge.From.Element);
        if (SSISOrchestratorDagBuilder.IsExpressionOnly(edge) || SSISOrchestratorDagBuilder.IsCompletion(edge))
        {
            return Sql.NullPredicate(
                reference,
                Sql.NullPredicateIsNotNull(Sql.NotKeyword()));
        }

        var status = SSISOrchestratorDagBuilder.IsFailure(edge) ? Failure : Success;
        return Sql.Eql(reference, Sql.LiteralExpr(Sql.Literal(status)));
    }

    private static ISqlStatement DeclareStatus(string variable)
    {
        var declaration = Sql.LocalVariableDeclare(
            Sql.NameList(new SqlName[] { Sql.SimpleName(variable) }),
            Sql.DataTypeAttribute(Sql.SimpleDataType(
                Sql.TypeAliasKeyword(SqlTypeAlias.String))),
            Sql.LocalVariableAssignExpression(
                Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
                Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null))));
        return Sql.StatementWithTermination(Sf.InlineDeclaration(declaration));
    }

    private static ISqlStatement DeclareFailedException(string bodyName)
    {
        var message = $"An executable in '{bodyName}' failed. The successors of its Expression precedence constraints ran first.";
        // Doubles backslashes and single quotes so the message stays intact inside a single-quoted
        // SQL literal.
        var escaped = message.Replace(@"\", @"\\").Replace("'", "''");
        var declaration = Sf.ExceptionDeclaration(
            Sql.SimpleName(FailedException),
            Sf.ExceptionData(FailedExceptionCode, Sql.Literal(escaped)));
        return Sql.StatementWithTermination(Sf.InlineDeclaration(declaration));
    }

    /// <summary>
    /// The leading colon binds the scripting variable when it is used inside a SQL expression.
    /// </summary>
    private static SqlExpr StatusReference(IOrchestratorTask task) =>
        Sql.SingleNameExpr($":{VariableName(task)}");

    private static string VariableName(IOrchestratorTask task)
    {
        // Keeps the text after the last backslash; "Pkg\Seq\Load" gives "Load". With no backslash,
        // LastIndexOf returns -1, so the whole name is kept.
        var localName = task.Name[(task.Name.LastIndexOf('\\') + 1)..];
        return StatusPrefix + SsisNameUtilities.GetFormattedSsisIdentifier(localName);
    }
}
