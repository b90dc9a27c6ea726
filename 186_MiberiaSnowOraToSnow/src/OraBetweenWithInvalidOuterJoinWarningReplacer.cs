/*
 * Marks BETWEEN predicates that carry the invalid-between-outer-join decoration on the current
 * item, handing them to the comment-out base replacer with issue InvalidOuterJoinBetweenPredicate,
 * at VeryLow priority.
 */
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraBetweenWithInvalidOuterJoinWarningReplacer : BaseCommentOutEwiReplacer<SqlBetweenPredicate, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

        protected override bool IsApplicable(SqlBetweenPredicate node, OraToSnowContext context)
        {
            // The decision rests only on the decoration read from context.ItemInstance, not on the
            // shape of the predicate.
            return OraDecorations.GetInvalidBetweenOuterJoin(node, context.ItemInstance);
        }

        protected override IssueName IssueToApply(SqlBetweenPredicate node, OraToSnowContext ctx)
        {
            return IssueName.InvalidOuterJoinBetweenPredicate;
        }
    }
}
