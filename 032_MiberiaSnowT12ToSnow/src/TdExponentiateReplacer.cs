/*
 * Replaces the exponentiation node with a POWER function call.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdExponentiateReplacer : TdSingleReplaceAstDelegate<TdExponentiate, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        protected override SqlFunctionExpr NewNode(TdExponentiate node, T12ToSnowReplacerContext ctx)
        {
            var sql = SqlEmit.Instance;

            // The left operand is passed first as the base and the right operand second as the
            // exponent; swapping them would change the result.
            var args = new List<SqlArgumentBase>
            {
                sql.Argument(node.Left),
                sql.Argument(node.Right)
            };
            return sql.FunctionExpr(
                sql.SingleNameExpr("POWER"),
                sql.ArgumentList(args));
        }
    }
}
