/*
 * Replaces binding references inside cursor declarations or cursor FOR queries with "?" markers.
 * Each original expression is recorded under the name of its enclosing cursor declaration. The
 * recorded list grows in visit order, so its order matches the order of the markers in the cursor
 * query. Outside these cursor contexts the single-access replacer handles bindings instead.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Interfaces;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export(typeof(ITdSqlExprHandler))]
public class TdToSSSingleAccessBindingUsingReplacer : ITdSqlExprHandler
{
    private static SqlEmit Sql => SqlEmit.Instance;

    public PriorityLevel SCPriority => PriorityLevel.Lowest;

    public bool IsApplicable(SqlExpr node, T12ToSnowReplacerContext context)
    {
        var manager = TdBindingManager.Instance;

        var isTdBinginding = (node is SqlSingleNameExpr snode && TdDecorations.IsSnowScriptDmlLocalBinding(snode, context.ItemInstance))
            || (manager.IsBinding(node, context.ItemInstance) && !manager.MustNotBeBinded(node, context.ItemInstance));

        // Host parameter names are accepted as well as simple names, but only a simple name can
        // carry the local-binding decoration checked above.
        var isExpectedNodeType = node is SqlSingleNameExpr || node is SqlHostParameterName;

        // Bindings for cursor as parameter
        bool shouldpass = context.IsInsideCursorDeclaration || context.IsInsideForCursorQuery();

        return isExpectedNodeType && context is not null && context.ShouldMigrateToSnowScript && context.IsProcedure && shouldpass && isTdBinginding;
    }

    public SqlExpr NewNode(SqlExpr node, T12ToSnowReplacerContext ctx)
    {
        // The list for a cursor is created on first use; later bindings of the same cursor are
        // appended, and a name bound twice is recorded twice, in order.
        if (!ctx.BindedVariablesForOpenCursor.ContainsKey(ctx.ParentCursorDeclarationName))
        {
            ctx.BindedVariablesForOpenCursor.Add(ctx.ParentCursorDeclarationName, new List<SqlExpr>());
        }

        ctx.BindedVariablesForOpenCursor[ctx.ParentCursorDeclarationName].Add(node);

        SqlSingleNameExpr newExpt = Sql.SingleNameExpr(Sql.Ident("?"));

        // Only simple names have a decoration to copy; host parameter nodes are replaced without
        // one.
        if (node is SqlSingleNameExpr snode)
            TdDecorations.CopySnowScriptLocalBinding(snode, newExpt, ctx.ItemInstance);

        return newExpt; // default parameter marker for binding
    }
}
