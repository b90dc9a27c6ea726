/*
 * Rewrites a SQL literal expression whose text contains an external parameter, as judged against
 * the replacer context by the shared replacing utilities. The replacement is a new literal that
 * the same utilities build from the original text.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    class TdsToSSExternalParamLiteralExprReplacer : TdSingleReplaceAstDelegate<SqlLiteralExpr, SqlLiteralExpr, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(SqlLiteralExpr node, T12ToSnowReplacerContext context)
        {
            // Error nodes are skipped before their literal text is examined.
            return (!node.IsError) && TdsToSnowExternalParamReplacingUtils.ContainsExternalParam(node.Literal.Text, context);
        }

        protected override SqlLiteralExpr NewNode(SqlLiteralExpr node, T12ToSnowReplacerContext ctx)
        {
            return TdsToSnowExternalParamReplacingUtils.TransformLiteral(node.Literal.Text, ctx);
        }
    }
}
