/*
 * Swaps the two arguments of a two-argument LOG call, keeping the name LOG. For example, LOG(100,
 * 10) becomes LOG(10, 100), so the second argument is passed first.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.MathematicalFunctions
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQLogTwoArgReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        protected override object SelectionKey => "LOG";

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            // One-argument LOG calls are left to other handling because they do not match here.
            return node.ArgumentList.Arguments.Count == 2;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var childrens = node.ArgumentList.Arguments;
            var arg = new List<SqlArgumentBase>{
                childrens[1],
                childrens[0]
            };

            return node.Copy(
                    Sql.SingleNameExpr("LOG"),
                    Sql.ArgumentList(arg), ctx);
        }
    }
}
