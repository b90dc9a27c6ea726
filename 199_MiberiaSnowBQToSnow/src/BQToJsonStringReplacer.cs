/*
 * Maps TO_JSON_STRING(x) to TO_VARCHAR(x) by copying the original node with the new name and
 * argument list.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQToJsonStringReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        protected override object SelectionKey => "TO_JSON_STRING";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // Only the first argument is carried over, and any others are discarded.
            var argument = node.ArgumentList.Arguments[0];
            return node.Copy(Sql.SingleNameExpr("TO_VARCHAR"), Sql.ArgumentList(new[] { argument }), ctx);
        }
    }
}
