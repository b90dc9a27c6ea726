/*
 * Rewrites quote_ident(x) as CONCAT('"', REPLACE(x, '"', '""'), '"'). This doubles every embedded
 * double quote and then wraps the result in double quotes.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgQuoteIdentReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, PgToSnowContext>

    {
        protected override object SelectionKey => PgFunctions.QUOTE_IDENT;

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, PgToSnowContext ctx)
        {
            // Only the first argument is used, and any further arguments are dropped.
            var firstArg = node.ArgumentList.Arguments.First;
            var quoteArg = Sql.Argument(Sql.LiteralExpr("\""));
            var doubleQuoteArg = Sql.Argument(Sql.LiteralExpr("\"\""));

            // Example: x = a"b becomes a""b after REPLACE and "a""b" after CONCAT.
            var replaceFunction = Sql.FunctionExpr(
                    Sql.SingleNameExpr(SnowFunctions.REPLACE),
                    Sql.ArgumentList(new List<SqlArgumentBase> { firstArg,
                                      quoteArg,
                                      doubleQuoteArg
                    })
                );

            var concatFunction = Sql.FunctionExpr(
                    Sql.SingleNameExpr(SnowFunctions.CONCAT),
                    Sql.ArgumentList(new List<SqlArgumentBase> { quoteArg, Sql.Argument(replaceFunction), quoteArg })
                );

            return concatFunction;
        }
    }
}
