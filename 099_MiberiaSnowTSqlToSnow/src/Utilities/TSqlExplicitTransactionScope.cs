/*
 * Records which routine body or batch holds an explicit BEGIN TRANSACTION, and answers whether
 * code at the current position may run inside one. MarkTransactionScope decorates the enclosing
 * routine body or batch on the given instance, and MayRunInsideTransaction later reads that
 * decoration through the context's parents, so an answer reflects only marks made before it is
 * asked.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

public static class TSqlExplicitTransactionScope
{
    // Outside an enclosing routine body or batch there is no scope to check.
    public static bool MayRunInsideTransaction(TSqlToSnowContext context)
    {
        // Code already embedded in a procedural block counts as possibly transactional without any
        // further search.
        if (context.IsEmbeddedInProceduralBlock)
        {
            return true;
        }

        var ancestors = context.GetParents();
        // A routine body is preferred over a batch, and the cast lets both types share one
        // nullable variable for the ?? fallback.
        var scope = ancestors.FirstOfType<TSqlRoutineBody>(context)
            ?? (ICompound?)ancestors.FirstOfType<TSqlsBatch>(context);
        // A position with neither a routine body nor a batch above it is also reported as possibly
        // transactional.
        return scope is null
            || TSqlDecorations.IsExplicitTransactionScope(scope, context.ItemInstance);
    }

    public static void MarkTransactionScope(
        TSqlBeginTransaction begin,
        ArrayList<Compound>.Array parents,
        IDecorable instance)
    {
        // A BEGIN inside dynamic SQL, or one with no routine body or batch above it, marks
        // nothing.
        var scope = FindOwnScope(parents);
        if (scope is null)
        {
            return;
        }

        TSqlDecorations.MarkExplicitTransactionScope(scope, instance);
    }

    private static ICompound? FindOwnScope(ArrayList<Compound>.Array parents)
    {
        // A dynamic-SQL block met before a routine body or batch has no scope
        // to mark.
        foreach (Compound ancestor in parents)
        {
            if (ancestor is SqlDynamicSqlBlockExpr)
            {
                return null;
            }

            // The first routine body or batch met in the parents' order is the one marked.
            if (ancestor is TSqlRoutineBody or TSqlsBatch)
            {
                return ancestor;
            }
        }

        return null;
    }
}
