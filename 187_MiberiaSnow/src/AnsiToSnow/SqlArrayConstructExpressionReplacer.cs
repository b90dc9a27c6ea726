/*
 * Rewrites an array expression into a call to ARRAY_CONSTRUCT that passes each array element as
 * one argument, in the same order. It skips arrays while
 * ToSnowContext.IsArrayExpressionInsideComparisonArray is set.
 * SqlComparisonArrayExpressionReplacer sets that flag while it visits an ANY or ALL comparison,
 * and it turns the array there into an IN list instead.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;

namespace Miberia.Snow.AnsiToSnow
{
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlArrayConstructExpressionReplacer : SingleReplaceAstDelegate<SqlArrayExpression, SqlFunctionExpr, ToSnowContext> 
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;
        protected override bool IsApplicable(SqlArrayExpression node, ToSnowContext ctx) 
        {
            // This is the exact complement of SqlArrayExpressionReplacer's condition, so for any
            // given array at most one of the two replacers applies.
            return !ctx.IsArrayExpressionInsideComparisonArray;
        }
        protected override SqlFunctionExpr NewNode(SqlArrayExpression node, ToSnowContext ctx)
        {
            var sequenceArgList =  new List<SqlArgumentBase>();
            // An empty array gives an empty argument list, so the result is ARRAY_CONSTRUCT().
            sequenceArgList.AddRange(node.ArrayElements.Select(element => Sql.Argument(element)));

            return Sql.FunctionExpr(Sql.SingleNameExpr("ARRAY_CONSTRUCT"), Sql.ArgumentList(sequenceArgList));
        }
    }
}
