/*
 * Rewrites single-argument LOG10 calls into the two-argument LOG form with base 10 first. For
 * example, LOG10(x) becomes LOG(10, x), built as a copy of the call with a new name and argument
 * list.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.MathematicalFunctions
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQLog10Replacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        private const int Base10 = 10;

        protected override object SelectionKey => "LOG10";

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            return node.ArgumentList.Arguments.Count == 1;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var childrens = node.ArgumentList.Arguments;
            // The original argument node is reused as the second argument and is not rebuilt.
            var arg = new List<SqlArgumentBase>{
                Sql.Argument(Sql.SignedNumericLiteral(Base10)),
                childrens[0]
            };

            return node.Copy(
                    Sql.SingleNameExpr("LOG"),
                    Sql.ArgumentList(arg), ctx);
        }
    }
}
