/*
 * Rewrites ARRAY_TO_STRING calls as a BQ->Snow delegate keyed on that function name. A call with
 * exactly three arguments is renamed to PUBLIC.ARRAY_TO_STRING_UDF, after the context's
 * UdfManager, when one is set, is asked for that UDF's invocation. Any other call keeps two
 * argument positions: the first is wrapped in ARRAY_COMPACT and the second is kept as is.
 */
using Miberia.Snow.Common;
using Miberia.Snow.AnsiToSnow;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQArrayToStringReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        private const string UdfName = "ARRAY_TO_STRING_UDF";

        protected override object SelectionKey => "ARRAY_TO_STRING";
        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            if (node.ArgumentList.Arguments.Count == 3)
            {
                // The returned invocation is discarded. When UdfManager is null this call is
                // skipped and the rename still happens.
                ctx.UdfManager?.GetUdfInvocation(UdfName, node.ArgumentList, ctx, false);
                return node.Copy(
                        Sql.SingleNameExpr("PUBLIC.ARRAY_TO_STRING_UDF"),
                        argumentList: null!,
                        ctx);
            }
            // For example, ARRAY_TO_STRING(arr, ',') gets the arguments (ARRAY_COMPACT(arr), ','),
            // and any argument past the second is dropped.
            SqlFunctionExpr arrCompactFunction = CreateArrayCompactFunction(node);
            var newArgumentList = new List<SqlArgumentBase>
            {
                Sql.Argument(arrCompactFunction),
                node.ArgumentList.Arguments[1]
            };
            return node.Copy(null!, Sql.ArgumentList(newArgumentList), ctx);
        }
        private static SqlFunctionExpr CreateArrayCompactFunction(SqlFunctionExpr node)
        {
            var compactFunctionArguments = new List<SqlArgumentBase>
            {
                node.ArgumentList.Arguments.First
            };
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("ARRAY_COMPACT"),
                Sql.ArgumentList(compactFunctionArguments)
            );
        }
    }
}
