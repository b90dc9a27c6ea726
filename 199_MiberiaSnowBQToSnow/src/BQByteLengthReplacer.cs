/*
 * Rewrites a one-argument BYTE_LENGTH(x) call as LENGTH(TO_BINARY(HEX_ENCODE(x))), building the
 * three nested calls from the inside out around the original argument x. Calls with any other
 * argument count are reported as not applicable.
 */
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQByteLengthReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        protected override object SelectionKey => "BYTE_LENGTH";

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            // BYTE_LENGTH() and BYTE_LENGTH(a, b) both fail this test, so NewNode can read
            // Arguments.First without checking the count.
            return node.ArgumentList.Arguments.Count == 1;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var toHexEncodeFuncArgs = new List<SqlArgumentBase>
            {
                node.ArgumentList.Arguments.First
            };
            var hexEncodeFunc = Sql.FunctionExpr(
                Sql.SingleNameExpr("HEX_ENCODE"),
                Sql.ArgumentList(toHexEncodeFuncArgs)
            );
            var toStringFuncArgs = new List<SqlArgumentBase>
            {
                Sql.Argument(hexEncodeFunc)
            };
            var toStringFunc = Sql.FunctionExpr(Sql.SingleNameExpr("TO_BINARY"), Sql.ArgumentList(toStringFuncArgs));
            // The result is a new call built with Sql.FunctionExpr rather than with node.Copy, the
            // method the ARRAY_TO_STRING replacer uses.
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("LENGTH"),
                Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(toStringFunc) })
            );
        }
    }
}
