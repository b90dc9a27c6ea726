/*
 * Attaches a warning decoration to a NORMALIZE set quantifier and always returns the same node
 * unchanged. When the context uses the period data type and is not splitting it, nothing is added.
 * Otherwise a period conversion issue is added if the period is split or the quantifier has an
 * OnOverlaps value. Failing both, a not-covered issue is added when the enclosing select carries
 * an EXPAND ON decoration or the enclosing select body carries a RESET WHEN decoration.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.Snow.Common;
using Miberia.Snow.AnsiToSnow;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdNormalizeQuantifierReplacer : TdSingleReplaceAstDelegate<TdNormalizeSetQuantifier, TdNormalizeSetQuantifier, T12ToSnowReplacerContext>
{
    protected override TdNormalizeSetQuantifier NewNode(TdNormalizeSetQuantifier node, T12ToSnowReplacerContext ctx)
    {
        var result = node;

        if (ctx.UsePeriodDatatype && !ctx.PeriodDataTypeShouldBeSplitted)
            return result;

        if (ctx.PeriodDataTypeShouldBeSplitted || node.OnOverlaps.HasValue)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.QuantifierPeriodConversion, CommentPos.Front, NamingUtils.GetNodeTypeName(node));
        }
        else if (SelectHasExpandOnClause(ctx) || SelectHasResetWhenClause(ctx))
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.NormalizeClauseNotConvered, CommentPos.Front);
        }

        return result;
    }

    private static bool SelectHasExpandOnClause(T12ToSnowReplacerContext ctx)
    {
        // The EXPAND ON check takes the first SqlSelect among the parents. The RESET WHEN check
        // below takes the first SqlSelectBody, and either lookup yields false when no such parent
        // exists.
        var parentSBlockNode = ctx.GetParents().FirstOfType<SqlSelect>(ctx);
        return parentSBlockNode is not null && Decorations.GetDecorationSelectWithExpandOn(parentSBlockNode, ctx.ItemInstance);
    }

    private static bool SelectHasResetWhenClause(T12ToSnowReplacerContext ctx)
    {
        var parentSBlockNode = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
        return parentSBlockNode is not null && Decorations.GetDecorationSelectHasResetWhenCondition(parentSBlockNode, ctx.ItemInstance) is not null;
    }
}
