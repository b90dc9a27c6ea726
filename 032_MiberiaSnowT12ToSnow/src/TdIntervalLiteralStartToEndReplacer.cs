using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Transforms interval literal into start to end.<br/>
    /// Example: INTERVAL '1.0' DAY TO SECOND becomes DAY TO SECOND.<br/>
    /// Notice the case where there is no CAST and plus/minus, since this is already adjusting to the time unit of the interval,
    /// like:<br/>
    /// WHERE column_1 &lt; current_time + INTERVAL '8' HOUR<br/>
    /// We do this in conjonction with the delegate <see cref="TdIntervalLiteralReplaceAstDelegate{TDelegator, TResult}"/>
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdIntervalLiteralStartToEndReplacer : TdSingleReplaceAstDelegate<SqlIntervalLiteral, SqlLiteralExpr, T12ToSnowReplacerContext>
    {

        /// <summary>
        /// Literals anywhere under a time zone expression keep their interval form.
        /// </summary>
        protected override bool IsApplicable(SqlIntervalLiteral node, T12ToSnowReplacerContext context)
        {
            foreach(var parent in context.GetParents())
            {
                if(parent is TdSetTimeZoneExpr)
                    return false;
            }
            // Only the direct parent is checked for arithmetic.
            return IsParentValidBinary(context.Parent);
        }

        protected override SqlLiteralExpr NewNode(SqlIntervalLiteral node, T12ToSnowReplacerContext ctx)
        {
            // A minus from exactly one of an enclosing negation or the literal's own sign makes the
            // emitted value negative.
            var negate = (ctx.Parent is SqlNegate) != (node.Sign.HasValue && node.Sign.Value.Operator.Text.Equals("-"));

            var str = TdIntervalLiteralGenerationUtils.FixStringRepresentation(node.Literal.Text.Trim('\''), 
                node.IntervalQualifier.Value, negate);
            return Sql.LiteralExpr(str);
        }

        /// <summary>
        /// Non-arithmetic parents are accepted; among calculation operations only dereference and
        /// concatenation are, leaving plus and minus to the arithmetic delegate.
        /// </summary>
        private bool IsParentValidBinary(ICompound parent)
        {
            if (!(parent is SqlCalculationOperation))
                return true;

            return parent is SqlDeference || parent is SqlConcatenation;
        }
    }
}
