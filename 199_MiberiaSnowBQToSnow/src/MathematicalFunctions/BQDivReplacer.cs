using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow.MathematicalFunctions
{
    /// <summary>
    /// Replaces DIV(arg1, arg2) => TRUNC(arg1 / arg2)
    /// BigQuery DIV performs integer division (truncates toward zero).
    /// Snow has no DIV function; TRUNC of a division replicates the behavior.
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQDivReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        protected override object SelectionKey => "DIV";

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            // Calls with any other argument count are not rewritten here.
            return node.ArgumentList.Arguments.Count == 2;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var args  = node.ArgumentList.Arguments;
            var expr1 = FunctionArgumentUtils.GetExpression(args[0]);
            var expr2 = FunctionArgumentUtils.GetExpression(args[1]);

            // If either argument is not an expression, the original DIV node is returned
            // unchanged.
            if (expr1 == null || expr2 == null)
                return node;

            // DIV(a, b) => TRUNC(a / b)
            // Parenthesize both sides to preserve precedence (e.g. DIV(1 + 2, 3) => TRUNC((1+2)/3))
            var divExpr = Sql.Div(Parenthesize(expr1), Parenthesize(expr2));

            var call = Sql.FunctionExpr(
                Sql.SingleNameExpr("TRUNC"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(divExpr)
                })
            );

            return call;
        }

        /// <summary>
        /// Only calculation operations are wrapped, so DIV(a + b, c - d) becomes TRUNC((a + b) / (c
        /// - d)); plain columns, literals and function calls are left bare.
        /// </summary>
        private static SqlExpr Parenthesize(SqlExpr expr)
        {
            if (expr is SqlCalculationOperation)
                return Sql.ParenthesizedExpr(new Sequence<SqlExpr, SqlComma>(new List<SqlExpr> { expr }));

            return expr;
        }
    }
}
