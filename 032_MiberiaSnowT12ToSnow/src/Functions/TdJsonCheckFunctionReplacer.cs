/*
 * Rewrites JSON_CHECK calls, exported under the "T12->SqlSnow" contract, into
 * IFNULL(CHECK_JSON(args), 'OK'). A null result of the check becomes the string 'OK', and any
 * other result passes through unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.Functions
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdJsonCheckFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        protected override object SelectionKey => "JSON_CHECK";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // The original argument list is reused as is, so JSON_CHECK(col) gives
            // CHECK_JSON(col).
            var checkJsonFunction = Sql.FunctionExpr(
                name: Sql.SingleNameExpr("CHECK_JSON"),
                argumentList: node.ArgumentList
            );

            var argList = Sql.ArgumentList(
                arguments: new SqlArgumentBase[]
                {
                    Sql.Argument(
                        expr: checkJsonFunction
                    ),
                    Sql.Argument(
                        expr: Sql.LiteralExpr("OK")
                    )
                }
            );

            // IFNULL falls back to its second argument, 'OK', only when the CHECK_JSON result is
            // null.
            return Sql.FunctionExpr(
                name: Sql.SingleNameExpr("IFNULL"),
                argumentList: argList
            );
        }
    }
}
