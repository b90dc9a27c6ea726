/*
 * Hands period literal nodes to TdPeriodLiteralHelper when the context enables the period
 * datatype. Literals whose direct parent is a valid-time option are skipped, so this replacer
 * leaves them unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdPeriodLiteralReplacer : TdSingleReplaceAstDelegate<
        Miberia.T12Data.Sql.Ast.TdPeriodLiteral,
        SqlExpr,
        T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(
            Miberia.T12Data.Sql.Ast.TdPeriodLiteral node,
            T12ToSnowReplacerContext context)
        {
            if (!context.UsePeriodDatatype)
            {
                return false;
            }

            if (context.Parent is Miberia.T12Data.Sql.Ast.TdTimeOptionValidTime)
            {
                return false;
            }

            return true;
        }

        protected override SqlExpr NewNode(
            Miberia.T12Data.Sql.Ast.TdPeriodLiteral node,
            T12ToSnowReplacerContext ctx)
        {
            // The replacer's own EwiProcessor is passed on so that the helper can tag literals
            // whose offsets were removed.
            return TdPeriodLiteralHelper.RewriteTdPeriodLiteral(node, ctx, EwiProcessor);
        }
    }
}
