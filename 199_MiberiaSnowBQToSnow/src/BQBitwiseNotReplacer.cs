/*
 * Replaces a bitwise NOT expression with a BITNOT function call whose only argument is the
 * original operand node.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQBitwiseNotReplacer : SingleReplaceAstDelegate<SqlBitwiseNot, SqlExpr, BQToSnowContext>
    {
        protected override SqlExpr NewNode(SqlBitwiseNot node, BQToSnowContext ctx)
        {
            return Sql.FunctionExpr(Sql.SingleNameExpr("BITNOT"), Sql.ArgumentList(new List<SqlArgumentBase>() { Sql.Argument(node.Expr) }));
        }
    }
}
