/*
 * Rewrites an ANSI equality or inequality comparison that has no alias into an IN predicate when
 * its right side is a value-list shorthand. The predicate is built by the injected
 * TdValueListComparison.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Converts a comparison between a scalar and a value list into a SqlInPredicate.
    /// </summary>
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdAnsiComparisonToInPredicateReplacer
        : TdSingleReplaceAstDelegate<SqlComparisonOperation, SqlExpr, T12ToSnowReplacerContext>
    {
        private readonly TdValueListComparison valueListComparison;

        [ImportingConstructor]
        public TdAnsiComparisonToInPredicateReplacer(TdValueListComparison valueListComparison)
        {
            this.valueListComparison = valueListComparison;
        }

        public override PriorityLevel SCPriority => PriorityLevel.CRITICAL;

        protected override bool IsApplicable(SqlComparisonOperation node, T12ToSnowReplacerContext context)
        {
            if (!base.IsApplicable(node, context))
            {
                return false;
            }

            // Only SqlEql, SqlDifferent and SqlNotEq without an alias qualify, and only after the
            // base check passes and the right side is accepted as shorthand. Every other
            // comparison is left as it is.
            if ((node is SqlEql || node is SqlDifferent || node is SqlNotEq) && node.Alias is { HasValue: false, })
            {
                return TdValueListComparison.IsShorthandRightHandSide(node.Right);
            }

            return false;
        }

        protected override SqlExpr NewNode(SqlComparisonOperation node, T12ToSnowReplacerContext ctx)
        {
            // The two inequality kinds pass negated: true, and SqlEql passes false; both operands
            // go over unchanged.
            return valueListComparison.BuildInPredicate(
                node.Left,
                node.Right,
                negated: !(node is SqlEql),
                ctx);
        }
    }
}
