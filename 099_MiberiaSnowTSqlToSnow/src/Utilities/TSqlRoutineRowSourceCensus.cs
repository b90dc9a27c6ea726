using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Decides whether a T-SQL routine or batch produces a result set. It counts
/// the body's dynamic SQL executions and looks for the first statement that
/// competes as a row source.
/// </summary>
public static class TSqlRoutineRowSourceCensus
{
    /// <summary>
    /// Computes the row-source facts of a routine body. Single-truncate dynamic
    /// executions, and executions that <paramref name="deliversNoRows"/> accepts,
    /// are not treated as row sources.
    /// </summary>
    public static TSqlRoutineRowSourceFacts ComputeFacts(
        TSqlRoutineBody body,
        IDecorable instance,
        Func<ISqlDynamicSqlExecution, bool> deliversNoRows)
    {
        return Compute(body, instance, TSqlSingleTruncateDynamicExecutions.Find(body), deliversNoRows);
    }

    /// <summary>
    /// Computes the row-source facts of a batch. No dynamic execution is
    /// exempted up front.
    /// </summary>
    public static TSqlRoutineRowSourceFacts ComputeBatchFacts(
        TSqlsBatch batch,
        IDecorable instance)
    {
        return Compute(batch, instance, new HashSet<ICompound>(), static _ => false);
    }

    private static TSqlRoutineRowSourceFacts Compute(
        ICompound body,
        IDecorable instance,
        HashSet<ICompound> nonRowExecutions,
        Func<ISqlDynamicSqlExecution, bool> deliversNoRows)
    {
        var dynamicSqlExecutionCount = 0;

        // The count covers every descendant. The row-source search below stops at the first
        // competing statement, so the two can disagree on how many executions they see.
        foreach (var descendant in body.Descendants(false))
        {
            if (descendant is not ISqlDynamicSqlExecution execution)
                continue;

            // An execution that deliversNoRows accepts is added to the shared set here, so later
            // passes treat it like a single-truncate execution. For batches this set starts empty
            // and the predicate always returns false, so nothing is added.
            if (!nonRowExecutions.Contains(execution) && deliversNoRows(execution))
                nonRowExecutions.Add(execution);

            // Only executions that carry SQL text and are not exempt are counted. For example,
            // three EXECs of strings, one of them a single truncate, give a count of 2.
            if (execution.GetDynamicSqlExpression() != null
                && !nonRowExecutions.Contains(execution))
            {
                dynamicSqlExecutionCount++;
            }
        }

        var exemptExecutions = 0;
        // Both passes share the same exempt set; they differ only in this budget. Starting at 1
        // lets the first dynamic execution with SQL text that is not already exempt pass as no row
        // source. Starting at 0 reports it. For example, a body with one EXEC of a string and
        // nothing else gives null in the second pass and the execution's type name in the first.
        var rulingExemptExecutions = 1;
        var facts = new TSqlRoutineRowSourceFacts
        {
            DynamicSqlExecutionCount = dynamicSqlExecutionCount,
            CompetingRowSourceWithoutDynamicSqlExemption = FindCompetingRowSource(
                body,
                instance,
                nonRowExecutions,
                ref exemptExecutions,
                rowsConsumedInPlace: false),
            CompetingRowSourceWhenDynamicSqlIsCapture = FindCompetingRowSource(
                body,
                instance,
                nonRowExecutions,
                ref rulingExemptExecutions,
                rowsConsumedInPlace: false)
        };
        return facts;
    }

    private static string FindCompetingRowSource(
        ICompound node,
        IDecorable instance,
        HashSet<ICompound> nonRowExecutions,
        ref int exemptExecutions,
        bool rowsConsumedInPlace)
    {
        // Arm order matters: the narrower guarded arms must come before the catch-all arms for the
        // same type, or the guards would never be reached. The search is depth-first and returns
        // the first non-null name, so only the first competing statement in source order is
        // reported.
        return node switch
        {
            SqlOutputClause output when output.Into.HasValue => null,
            SqlOutputClause => nameof(SqlOutputClause),
            SqlCursorDeclare or TSqlSetCursor => null,
            SqlFetchStatement fetch when fetch.Action.HasValue && fetch.Action.Value is SqlFetchStatementInto => null,
            SqlFetchStatement => nameof(SqlFetchStatement),
            // An INSERT consumes the rows of its source in place.
            SqlInsertStatement or TSqlInsertIntoExecute
                or TSqlInsertBodyStatement or TSqlInsertIntoBodyStatement
                => FindCompetingRowSourceInChildren(
                    node, instance, nonRowExecutions, ref exemptExecutions, rowsConsumedInPlace: true),
            SqlCall call => ClassifyCall(call, rowsConsumedInPlace, instance),
            ISqlDynamicSqlExecution execution when execution is SqlExecute && execution.GetDynamicSqlExpression() == null =>
                (rowsConsumedInPlace || nonRowExecutions.Contains(node)) ? null : nameof(SqlExecute),
            TSqlProcedureCall when rowsConsumedInPlace => null,
            TSqlProcedureCall => nameof(TSqlProcedureCall),
            ISqlDynamicSqlExecution execution when execution.GetDynamicSqlExpression() != null =>
                ClassifyDynamicExecution(node, rowsConsumedInPlace, nonRowExecutions, ref exemptExecutions),
            // A CTE that wraps an INSERT is classified as that INSERT; one that
            // reads its CTEs only as join sources is classified by its wrapped statement.
            SqlWithCte { Statement: var wrappedStatement } w when wrappedStatement is SqlInsertStatement sqlInsert =>
                FindCompetingRowSource(sqlInsert, instance, nonRowExecutions, ref exemptExecutions, rowsConsumedInPlace),
            SqlWithCte { Statement: ICompound wrappedQuery } w when TSqlCteJoinSourceRecognizer.ReadsCtesOnlyAsJoinSources(w, instance) =>
                FindCompetingRowSource(wrappedQuery, instance, nonRowExecutions, ref exemptExecutions, rowsConsumedInPlace),
            ISqlSetQuery query => ClassifySetQuery(query, rowsConsumedInPlace, instance),
            SqlExpr => null,
            _ => FindCompetingRowSourceInChildren(node, instance, nonRowExecutions, ref exemptExecutions, rowsConsumedInPlace)
        };
    }

    /// <summary>
    /// A dynamic execution whose rows are consumed in place, or that delivers
    /// no rows, is no row source; otherwise it uses up one exemption if any is
    /// left, and else it is reported by its node type.
    /// </summary>
    private static string ClassifyDynamicExecution(
        ICompound node,
        bool rowsConsumedInPlace,
        HashSet<ICompound> nonRowExecutions,
        ref int exemptExecutions)
    {
        // This check comes before the budget test, so consumed or exempt executions never use up
        // the single exemption.
        if (rowsConsumedInPlace || nonRowExecutions.Contains(node))
            return null;

        if (exemptExecutions > 0)
        {
            // The budget is passed by ref, so it is shared across the whole walk. Only the first
            // unexempt dynamic execution reached in source order is spared.
            exemptExecutions--;
            return null;
        }

        return node.GetType().Name;
    }

    /// <summary>
    /// A query whose rows are consumed in place, or that is decorated to declare
    /// the result set, is no competing row source. Any other query is reported
    /// when it cannot be classified or when it is a result-set query.
    /// </summary>
    private static string ClassifySetQuery(
        ISqlSetQuery query, bool rowsConsumedInPlace, IDecorable instance)
    {
        if (rowsConsumedInPlace)
            return null;

        // A query decorated to declare the result set is the routine's own result, not a
        // competitor.
        if (TSqlDecorations.GetShouldDeclareResultset(query, instance))
            return null;

        // A query that cannot be classified is counted as a competitor rather than being ignored.
        return !TSqlResultSetQueryHelper.CanClassify(query)
            || TSqlResultSetQueryHelper.IsResultSetQuery(query)
                ? query.GetType().Name
                : null;
    }

    private static string ClassifyCall(SqlCall call, bool rowsConsumedInPlace, IDecorable instance)
    {
        // Calls that the conversion itself synthesised do not count as row sources written by the
        // user.
        if (rowsConsumedInPlace || TSqlDecorations.IsConversionSynthesisedCall(call, instance))
            return null;

        return nameof(SqlCall);
    }

    private static string FindCompetingRowSourceInChildren(
        ICompound node,
        IDecorable instance,
        HashSet<ICompound> nonRowExecutions,
        ref int exemptExecutions,
        bool rowsConsumedInPlace)
    {
        foreach (var child in node.Children(false))
        {
            // Children may contain null slots for optional parts, and these are skipped.
            if (child == null)
                continue;

            // Returns as soon as the first competing source is found, so later siblings are not
            // visited and their exemptions are not spent.
            var competing = FindCompetingRowSource(child, instance, nonRowExecutions,
                ref exemptExecutions, rowsConsumedInPlace);
            if (competing != null)
                return competing;
        }

        return null;
    }
}

/// <summary>
/// The row-source evidence <see cref="TSqlRoutineRowSourceCensus"/> computes for
/// a T-SQL routine body or batch.
/// </summary>
public sealed class TSqlRoutineRowSourceFacts
{
    public int DynamicSqlExecutionCount { get; set; }
    public string? CompetingRowSourceWithoutDynamicSqlExemption { get; set; }
    public string? CompetingRowSourceWhenDynamicSqlIsCapture { get; set; }

    [ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate)), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    class TSqlRoutineRowSourceFactsSerializer : Zenletia.Common.Serialization.SerializerDelegate<TSqlRoutineRowSourceFacts>
    {
        /// <summary>
        /// This key identifies this delegate's type. Changing it would stop previously serialized
        /// data from being matched.
        /// </summary>
        public override long Key { get { return 639598412300112348L; } }
        protected override TSqlRoutineRowSourceFacts CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            return new TSqlRoutineRowSourceFacts();
        }
        protected override void Serialize(TSqlRoutineRowSourceFacts node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Deserialize must read the fields in exactly this order. Adding a field means
            // changing both methods together.
            ctx.Write(node.DynamicSqlExecutionCount); //int
            ctx.Write(node.CompetingRowSourceWithoutDynamicSqlExemption); //string
            ctx.Write(node.CompetingRowSourceWhenDynamicSqlIsCapture); //string
        }
        protected override void Deserialize(TSqlRoutineRowSourceFacts node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            node.DynamicSqlExecutionCount = (System.Int32)ctx.Read(); //int
            node.CompetingRowSourceWithoutDynamicSqlExemption = (System.String)ctx.Read(); //string
            node.CompetingRowSourceWhenDynamicSqlIsCapture = (System.String)ctx.Read(); //string
        }

    }
}
