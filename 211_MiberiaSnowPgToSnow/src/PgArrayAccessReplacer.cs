/*
 * Rewrites a PostgreSQL array element access into a GET(array, index) function call whose index is
 * one lower. An index that is an integer literal is lowered directly, and any other index
 * expression gets "- 1" appended. The result replaces the original access node.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.PgToSnow;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    /// <summary> Replaces an array element access with a GET call
    /// that uses a zero-based index.
    /// </summary>
    public class PgArrayAccessReplacer : SingleReplaceAstDelegate<SqlArrayAccess, SqlFunctionExpr, PgToSnowContext>
    {
        /// <summary>
        /// The first argument is the accessed array expression unchanged, and the second is the
        /// adjusted index taken from the dimension expression.
        /// </summary>
        protected override SqlFunctionExpr NewNode(SqlArrayAccess node, PgToSnowContext ctx)
        {
            var argumentList = new List<SqlArgumentBase>() {
                Sql.Argument(node.Expr),
                Sql.Argument(GetIndex(node.DimsExpr.Expr)) };
            return Sql.FunctionExpr(Sql.SingleNameExpr("GET"), Sql.ArgumentList(argumentList));
        }

        /// <summary>
        /// For example, a literal 3 becomes the literal 2, while an index expression i becomes i -
        /// 1.
        /// </summary>
        private SqlExpr GetIndex(SqlExpr expr)
        {
            // Literal text that int.TryParse rejects also takes the subtraction branch, so its
            // value is never rewritten.
            if (expr is SqlSignedNumericLiteral literal
                && int.TryParse(literal.Literal.Text, out int index))
            {
                return literal.Copy(null, Sql.Literal(index - 1));
            }
            else
            {
                return Sql.Minus(expr, Sql.SignedNumericLiteral(Sql.Literal(1)));
            }
        }
    }
}
