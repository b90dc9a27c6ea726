/*
 * Turns a single-argument LOG10 call into a two-argument LOG call that passes base 10 explicitly,
 * reusing the original argument node.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlLog10FunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
    {
        private const int Base10 = 10;

        protected override object SelectionKey => "LOG10";

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // Calls with zero or several arguments are not rewritten.
            return node.ArgumentList.Arguments.Count == 1;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // The base comes first, so LOG10(x) becomes LOG(10, x); swapping the order would
            // compute a different logarithm.
            var arguments = new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.SignedNumericLiteral(Base10)),
                node.ArgumentList.Arguments[0]
            };

            // Copy keeps the original node and swaps only the function name and argument list.
            return node.Copy(
                Sql.SingleNameExpr("LOG"),
                Sql.ArgumentList(arguments),
                ctx);
        }
    }
}
