/*
 * Rewrites an array expression written with square brackets into a BigQuery array literal node
 * that reuses the original elements.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQArraySquareBracesExpressionReplacer : SingleReplaceAstDelegate<SqlArrayExpression, BQArrayLiteralExpr, BQToSnowContext>
    {
        private static readonly BQEmit BQ = BQEmit.Instance;

        protected override bool IsApplicable(SqlArrayExpression node, BQToSnowContext context)
        {
            // Only arrays whose left punctuator is a left bracket qualify, and any other array
            // expression is left as it is.
            return node.LeftPunctuator.Punctuator.Kind == Punctuator.Lbracket;
        }

        protected override BQArrayLiteralExpr NewNode(SqlArrayExpression node, BQToSnowContext ctx)
        {
            // The first argument is null, so only the original element list is carried into the
            // new literal.
            return BQ.ArrayLiteralExpr(null, node.ArrayElements);
        }
    }
}
