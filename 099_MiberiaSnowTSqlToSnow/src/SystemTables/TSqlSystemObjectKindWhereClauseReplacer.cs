/*
 * Adds a retained kind predicate to a WHERE clause of a rewritten catalog query. IsApplicable
 * builds the predicate from the clause's decorated kind label and the claimed catalog's route, and
 * stores it in the local context. NewNode then ANDs it onto the existing condition. If that
 * condition is marked for removal, the predicate becomes the whole condition instead.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemObjectKindWhereClauseReplacer : TSqlSingleReplaceAstDelegate<SqlWhereClause, SqlWhereClause, TSqlToSnowContext, TSqlSystemObjectKindContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlWhereClause node, TSqlToSnowContext ctx, out TSqlSystemObjectKindContext localCtx)
    {
        localCtx = new TSqlSystemObjectKindContext();
        localCtx.RetainedKindPredicate = TryBuildRetainedKindPredicate(node, ctx);
        return localCtx.RetainedKindPredicate is not null;
    }

    protected override SqlWhereClause NewNode(SqlWhereClause node, TSqlToSnowContext ctx, ref TSqlSystemObjectKindContext localCtx)
    {
        var retainedPredicate = localCtx.RetainedKindPredicate;

        if (retainedPredicate is null)
            return node;

        // The current or original condition being marked for removal means an AND would be dropped
        // with it, so the predicate replaces the condition instead.
        if (node.Condition.GetShouldNodeBeRemoved(ctx.ItemInstance)
            || ctx.OriginalNode is SqlWhereClause originalWhereClause && originalWhereClause.Condition.GetShouldNodeBeRemoved(ctx.ItemInstance))
            return node.Copy(retainedPredicate, ctx);

        return node.Copy(Sql.And(node.Condition, retainedPredicate), ctx);
    }

    private SqlExpr? TryBuildRetainedKindPredicate(SqlWhereClause node, TSqlToSnowContext ctx)
    {
        var retainedKind = node.GetSystemCatalogRetainedKindLabel(ctx.ItemInstance);
        if (string.IsNullOrEmpty(retainedKind))
            return null;

        // Only routes with a kind column, SYS.TABLES and SYS.SYSCONSTRAINTS, can bind a predicate.
        if (!TSqlSystemObjectKindRoute.TryResolveByCatalogKey(
                TSqlSystemObjectKindReroute.GetClaimedCatalogKey(ctx),
                out var route)
            || route?.KindColumn is null)
            return null;

        var qualifier = TSqlDecorations.GetSystemCatalogRetainedKindQualifier(node, ctx.ItemInstance);
        SqlExpr column = Sql.SingleNameExpr(route.KindColumn);
        if (!string.IsNullOrEmpty(qualifier))
            column = Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(qualifier),
                Sql.SingleNameExpr(route.KindColumn));
        // With label BASE TABLE and qualifier t, this builds t.TABLE_TYPE = 'BASE TABLE'.
        return Sql.Eql(column, Sql.LiteralExpr(Sql.Literal(retainedKind)));
    }
}
