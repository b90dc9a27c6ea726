using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Classifies where a dynamic <c>EXECUTE(expr)</c> sits relative to its enclosing routine or batch,
/// which decides where its rows can be delivered as a result set.
/// </summary>
public static class TSqlDynamicSqlExecuteSite
{
    /// <summary>
    /// Walks the ancestors innermost-first and returns at the first routine body, INSERT consumer
    /// or unrecognized node; running out of ancestors means batch level.
    /// </summary>
    public static DynamicSqlExecuteSite Classify(
        ArrayList<Compound>.Array parents,
        object context,
        out string blockedBy)
    {
        blockedBy = null;

        // `parents` runs innermost-first with every ancestor: an IF or BEGIN/END adds nesting, and
        // the batch always sits at the root. Walk outward; the FIRST routine body met decides
        // top-level vs nested (a nested block inside the routine still belongs to it). Reaching the
        // root first means the statement ran at batch level. `crossedContainer` records whether a
        // container (IF arm / BEGIN/END block) sits between the statement and that routine body.
        Compound enclosingStatement = null;
        var crossedContainer = false;
        foreach (var ancestor in parents)
        {
            if (ancestor is TSqlRoutineBody routineBody)
                return ClassifyWithinRoutine(routineBody, enclosingStatement, crossedContainer);

            // An INSERT fed by the EXECUTE consumes its rows in place.
            if (ancestor is SqlInsertStatement
                || ancestor is TSqlInsertIntoExecute
                || ancestor is TSqlInsertBodyStatement
                || ancestor is TSqlInsertIntoBodyStatement)
            {
                // Checked before the routine-body test can be reached further out, so an INSERT
                // ... EXEC inside a routine is classified here rather than as top-level or nested.
                return DynamicSqlExecuteSite.RowsConsumedInPlace;
            }

            // Statement carriers: the innermost one is the statement tested against the routine body.
            if (ancestor is TSqlStat
                || ancestor is SfStat
                || ancestor is SqlStatementWithTermination)
            {
                // Only the innermost carrier is kept; outer carriers wrap containers and would
                // never be found in the routine's statement list.
                if (enclosingStatement == null)
                    enclosingStatement = ancestor;
                continue;
            }

            if (ancestor is SqlCompoundStat
                || ancestor is SqlBaseIf
                || ancestor is SqlElse
                || ancestor is SqlElseIf
                || ancestor is TSqlTryCatchStatement)
            {
                // Containers do not stop the walk; they only make a non-top-level EXECUTE
                // deliverable once a routine body is reached.
                crossedContainer = true;
                continue;
            }

            // Any other ancestor (a cursor or loop body, for example) stops the walk; its type
            // name is reported so the caller can explain the refusal.
            blockedBy = ancestor.GetType().Name;
            return DynamicSqlExecuteSite.UndeliverableNested;
        }
        return DynamicSqlExecuteSite.BatchLevel;
    }

    /// <summary>
    /// A statement listed directly in the routine body is top-level; otherwise it is deliverable
    /// only when a container (IF arm, block, TRY/CATCH) was crossed on the way up.
    /// </summary>
    private static DynamicSqlExecuteSite ClassifyWithinRoutine(
        TSqlRoutineBody routineBody,
        Compound enclosingStatement,
        bool crossedContainer)
    {
        if (IsTopLevelStatementOf(routineBody, enclosingStatement))
            return DynamicSqlExecuteSite.RoutineTopLevel;
        // Without a crossed container, the statement sits under some carrier chain the routine
        // does not list directly, so its rows have no delivery point.
        return crossedContainer
            ? DynamicSqlExecuteSite.DeliverableNested
            : DynamicSqlExecuteSite.UndeliverableNested;
    }

    /// <summary>
    /// True when the EXECUTE's enclosing routine is one whose unnamed rows can reach the caller
    /// only through this statement: it declares none, captures exactly one, and that is it.
    /// <paramref name="competingRowSource"/> names whatever else in the body competes for the
    /// caller — null when the dynamic statement owns the result.
    /// </summary>
    public static bool IsOnlyRowSourceOfRoutine(
        ArrayList<Compound>.Array parents,
        object context,
        IDecorable instance,
        out string competingRowSource)
    {
        competingRowSource = null;
        var routineBody = parents.FirstOfType<TSqlRoutineBody>(context);
        if (routineBody == null)
            return false;
        // A routine that already declares result sets has another row source, so the dynamic
        // statement cannot own the caller's result.
        if (TSqlDecorations.GetProcedureResultsetCount(routineBody, instance) != 0)
            return false;
        var facts = TSqlDecorations.GetRoutineRowSourceFacts(routineBody, instance);
        // Zero or several captured dynamic statements leave ownership ambiguous; only exactly one
        // qualifies.
        if (facts == null || facts.DynamicSqlExecutionCount != 1)
            return false;
        // Exactly one captured statement — ownership follows whether something else competes
        // for the caller.
        competingRowSource = facts.CompetingRowSourceWhenDynamicSqlIsCapture;
        return competingRowSource == null;
    }

    private static bool IsTopLevelStatementOf(TSqlRoutineBody routineBody, Compound candidate)
    {
        // No statement carrier was crossed on the way up, so there is nothing to match against the
        // body's list.
        if (candidate == null)
            return false;
        var routineStatements = Utils.TSqlRoutineBodyHelper.TSqlRoutineBodyHelper.GetStatementsFromSf(routineBody);
        if (routineStatements == null)
            return false; // routine body parsed without a statement list — can't prove top-level
        // Compared by reference: a structurally equal statement elsewhere in the routine must not
        // count as top-level.
        foreach (var top in routineStatements)
            if (ReferenceEquals(top, candidate))
                return true;
        return false;
    }
}
