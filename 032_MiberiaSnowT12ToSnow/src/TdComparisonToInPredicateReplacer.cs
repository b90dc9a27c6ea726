/*
 * Rewrites a T12 equality or inequality comparison that has no alias into an IN predicate when its
 * right side is a value-list shorthand. The predicate is built by the injected
 * TdValueListComparison, the same helper the ANSI comparison replacer uses.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Converts a comparison between a scalar and a value list into a SqlInPredicate.
    /// </summary>
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdComparisonToInPredicateReplacer
        : TdSingleReplaceAstDelegate<TdComparisonOperation, SqlExpr, T12ToSnowReplacerContext>
    {
        private readonly TdValueListComparison valueListComparison;

        [ImportingConstructor]
        public TdComparisonToInPredicateReplacer(TdValueListComparison valueListComparison)
        {
            this.valueListComparison = valueListComparison;
        }

        public override PriorityLevel SCPriority => PriorityLevel.CRITICAL;

        protected override bool IsApplicable(TdComparisonOperation node, T12ToSnowReplacerContext context)
        {
            if (!base.IsApplicable(node, context))
            {
                return false;
            }

            // Only TdEql, TdNe and TdNotEq without an alias qualify, and only after the base check
            // passes and the right side is accepted as shorthand. Every other comparison is left
            // as it is.
            if ((node is TdEql || node is TdNe || node is TdNotEq) && node.Alias is { HasValue: false, })
            {
                return TdValueListComparison.IsShorthandRightHandSide(node.Right);
            }

            return false;
        }

        protected override SqlExpr NewNode(TdComparisonOperation node, T12ToSnowReplacerContext ctx)
        {
            // TdNe and TdNotEq pass negated: true, and TdEql passes false; both operands go over
            // unchanged.
            return valueListComparison.BuildInPredicate(
                node.Left,
                node.Right,
                negated: !(node is TdEql),
                ctx);
        }
    }
}
