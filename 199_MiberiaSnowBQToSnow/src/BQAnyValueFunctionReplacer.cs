/*
 * Rewrites ANY_VALUE function calls during BQ->Snow translation. When the first argument carries a
 * HAVING MAX or HAVING MIN post-argument, the whole call is replaced by a MAX_BY or MIN_BY call.
 * Otherwise the node is kept as it is, and an ORDER BY inside its OVER window specification gets
 * an EWI decoration.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQAnyValueFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        protected override object SelectionKey => "ANY_VALUE";
        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            BQHavingMaxMin havingMaxMin;
            // Only the first argument is examined, and only its first post-argument, so a HAVING
            // clause found anywhere else leaves the call untouched.
            if (node.ArgumentList.Arguments.First is SqlCompositeArgument compositeArgument
                && (havingMaxMin = compositeArgument.PostArguments.First as BQHavingMaxMin) != null)
            {
                return CreateFunctionExprForMaxOrMin(havingMaxMin, compositeArgument);
            }

            // A named window reference, or a window specification without ORDER BY, gets no
            // decoration.
            if (node is SqlCompositeFunction compositeFunction
                && compositeFunction.GetFirstPostFunctionOfType<SqlOverExpression>()?.Expr is SqlWindowNameOrSpecification sqlWindowNameOrSpecification
                && sqlWindowNameOrSpecification.NameOrSpec.Value is SqlWindowSpecification sqlWindowSpecification
                && sqlWindowSpecification.OrderByClause.Value != null)
            {
                EwiProcessor.AddEwiDecoration(sqlWindowSpecification.OrderByClause.Value, ctx, IssueName._131, args: ["ORDER BY IN ANY_VALUE IS"]);
            }

            // The original node is returned even when it was decorated, so the decoration stays on
            // its ORDER BY clause.
            return node;
        }

        private static SqlFunctionExpr CreateFunctionExprForMaxOrMin(BQHavingMaxMin havingMaxMin, SqlCompositeArgument compositeArgument)
        {
            // Any keyword other than MAX (compared case-insensitively) maps to MIN_BY. For
            // example, ANY_VALUE(x HAVING MAX y) becomes MAX_BY(x, y).
            var identifiedFunctionName = havingMaxMin.MaxOrMin.Text.Equals("MAX", StringComparison.OrdinalIgnoreCase) ? "MAX_BY" : "MIN_BY";
            var functionExpr = Sql.SingleNameExpr(identifiedFunctionName);
            var arguments = Sql.ArgumentList(new SqlArgumentBase[] { compositeArgument.Argument.Value, Sql.Argument(havingMaxMin.Expr) });
            return Sql.FunctionExpr(functionExpr, arguments);
        }
    }
}
