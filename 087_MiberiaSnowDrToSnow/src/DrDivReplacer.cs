/*
 * Turns a two-argument Druid DIV(a, b) into TRUNC((a) / (b)), an integer division that truncates
 * toward zero. For example, DIV(7, 2) becomes TRUNC(3.5) = 3, and DIV(-7, 2) becomes -3. Calls
 * with any other number of arguments are not selected.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Druid.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.DrToSnow
{
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrDivReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, DrToSnowContext>
    {
        protected override object SelectionKey => "DIV";

        protected override bool IsApplicable(SqlFunctionExpr node, DrToSnowContext context)
            => node.ArgumentList.Arguments.Count == 2;

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
        {
            var arg0 = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[0]);
            var arg1 = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[1]);

            // If either argument has no expression, the original call is returned unchanged.
            if (arg0 == null || arg1 == null) return node;

            // Both operands are parenthesized so that DIV(a + b, c) becomes (a + b) / (c) and not
            // a + b / c.
            var div   = Sql.Div(DrSqlHelper.Parenthesize(arg0), DrSqlHelper.Parenthesize(arg1));
            var trunc = Sql.FunctionExpr(
                            Sql.SingleNameExpr("TRUNC"),
                            Sql.ArgumentList([Sql.Argument(div)]));
            return trunc;
        }
    }
}
