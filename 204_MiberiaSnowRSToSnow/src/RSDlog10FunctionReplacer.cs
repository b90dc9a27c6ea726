/*
 * Replaces Redshift DLOG10(x) with LOG(10, x) by copying the original call node with a new name
 * and argument list.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSDlog10FunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
    {
        private const int Base10 = 10;
        protected override object SelectionKey => "DLOG10";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            var arguments = node.ArgumentList.Arguments;
            // The base goes first, as LOG takes the base before the value, and only the first
            // original argument is kept.
            var newArgumentList = new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.SignedNumericLiteral(Base10, null)),
                arguments[0],
            };

            return node.Copy(Sql.SingleNameExpr("LOG"), Sql.ArgumentList(newArgumentList), ctx);
        }
    }
}
