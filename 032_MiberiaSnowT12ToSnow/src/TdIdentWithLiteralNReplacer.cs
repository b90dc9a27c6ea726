/*
 * Rewrites an N-suffixed literal node into a national-string literal, but only when it sits
 * directly under an as-literal node.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdIdentWithLiteralNReplacer : TdSingleReplaceAstDelegate<TdLiteralNExpr, SqlLiteralExpr, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(TdLiteralNExpr node, T12ToSnowReplacerContext context)
        {
            // Any other parent leaves the node untouched.
            return context.Parent is TdAsLiteral;
        }

        protected override SqlLiteralExpr NewNode(TdLiteralNExpr node, T12ToSnowReplacerContext ctx)
        {
            var text = node.Literal.Text;
            // Drops the final character, so a six-character text keeps its first five; empty text
            // would make Substring throw.
            var newText = text.Substring(0, text.Length - 1);
            return Sql.LiteralExpr(Sql.NlString(newText));
        }
    }
}
