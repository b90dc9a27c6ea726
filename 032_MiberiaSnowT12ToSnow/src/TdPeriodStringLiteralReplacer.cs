/*
 * Rewrites string literals that represent periods when the period datatype is in use, delegating
 * the rewrite to TdPeriodLiteralHelper.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdPeriodStringLiteralReplacer
    : TdSingleReplaceAstDelegate<SqlLiteralExpr, SqlExpr, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(SqlLiteralExpr node, T12ToSnowReplacerContext ctx)
    {
        // The && short-circuits, so the decoration lookup against ctx.ItemInstance only runs when
        // the period datatype is enabled.
        return ctx.UsePeriodDatatype
            && TdDecorations.IsPeriodStringLiteral(node, ctx.ItemInstance);
    }

    protected override SqlExpr NewNode(SqlLiteralExpr node, T12ToSnowReplacerContext ctx)
    {
        return TdPeriodLiteralHelper.RewriteImplicitPeriodString(node, ctx, EwiProcessor);
    }
}
