/*
 * Provides the shared base for unary sign nodes. When a sign node's operand itself carries a sign,
 * NewNode wraps that operand in parentheses. Each subclass rebuilds its own node type around the
 * wrapped operand through CopyWithOperand.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Pg.Script.Ast;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    public abstract class PgSignedOperandParenthesisReplacerBase<TNode>
        : SingleReplaceAstDelegate<TNode, SqlExpr, PgToSnowContext>
        where TNode : SqlUnaryExpr
    {
        /// <summary>
        /// Implementations must return a node of the same sign kind with the given operand.
        /// </summary>
        protected abstract SqlExpr CopyWithOperand(TNode node, SqlExpr operand);

        protected override bool IsApplicable(TNode node, PgToSnowContext context)
            => CarriesItsOwnSign(node.Expr);

        // e.g. - -2  =>  -(-2)
        protected override SqlExpr NewNode(TNode node, PgToSnowContext ctx)
            => CopyWithOperand(node, Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(node.Expr)));

        /// <summary>
        /// A numeric literal counts only when it has an explicit sign, so -2 and +2 match but 2
        /// does not.
        /// </summary>
        private static bool CarriesItsOwnSign(SqlExpr operand) => operand switch
        {
            SqlNegate or SqlPositive => true,
            SqlSignedNumericLiteral literal => literal.Sign.HasValue,
            _ => false,
        };
    }
}
