/*
 * Turns a quantified comparison against a parenthesized array into an IN predicate. "x <> ALL"
 * becomes NOT IN, and "x = ANY" becomes IN. For example, a <> ALL over an array of 1 and 2 becomes
 * a NOT IN (1, 2). While its children are handled, it sets a context flag that steers the two
 * array replacers away from producing ARRAY_CONSTRUCT.
 */
using System;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Script.Ast;
using Miberia.Snow.Common;

using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.AnsiToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]    
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlComparisonArrayExpressionReplacer : SingleReplaceAstDelegate<SqlComparisonOperation, SqlInPredicate, ToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;
        protected override bool IsApplicable(SqlComparisonOperation node, ToSnowContext context)
        {
            // Without an ALL or ANY quantifier, the comparison is left alone.
            if (node.Alias.HasValue)
            {
                // Only two pairings match: inequality with ALL, and equality with ANY. Any other
                // pairing, such as = ALL, returns false.
                if ((node is SqlDifferent) && node.Alias.Value.Text.Equals("ALL", StringComparison.OrdinalIgnoreCase) 
                || (node is SqlEql) && node.Alias.Value.Text.Equals("ANY", StringComparison.OrdinalIgnoreCase))
                {
                  var parenExpr = node.Right as SqlParenthesizedExpr;
                  if (parenExpr != null)
                  {
                    // Only the first expression inside the parentheses is checked for being an
                    // array.
                    return parenExpr.Expr.First is SqlArrayExpression;
                  }
                }
            }
            return false;
        }
        protected override void BeforeChildren(SqlComparisonOperation node, ToSnowContext ctx)
        {
          // The flag is a single boolean rather than a counter, so AfterChildren resets it to
          // false whatever it held before.
          ctx.IsArrayExpressionInsideComparisonArray = true;    
        }
        protected override void AfterChildren(SqlComparisonOperation node, ToSnowContext ctx)
        {
          ctx.IsArrayExpressionInsideComparisonArray = false;    
        }
        protected override SqlInPredicate NewNode(SqlComparisonOperation node, ToSnowContext ctx)
        {
            // Inequality with ALL means the value matches no element, so NOT is added. Equality
            // with ANY keeps the plain IN.
            var operatorFlip = node is SqlDifferent ? Sql.NotKeyword() : null;
            
            // These casts depend on IsApplicable having already confirmed this exact node shape.
            var arrayExpression = (node.Right as SqlParenthesizedExpr).Expr.First as SqlArrayExpression;
            
            var sequenceList = arrayExpression.ArrayElements;

            // Despite its name, this is the right-hand IN list built from the array elements.
            var leftExpr = Sql.ParenthesizedExpr(sequenceList);

            return Sql.InPredicate(node.Left, leftExpr, operatorFlip);            
        }
    }
}
