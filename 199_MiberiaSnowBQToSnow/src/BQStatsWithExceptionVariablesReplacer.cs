using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// Transformation for all stats that has Exception Variables binding
    /// it comments out the detected stat and adds the corresponding EWI.
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQStatsWithExceptionVariablesReplacer :
        BaseCommentOutEwiReplacer<BQStat, BQToSnowContext>
    {
        /// <summary>
        /// Runs at Process priority. A matching statement is commented out as a whole and gets an
        /// EWI, instead of being translated.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(BQStat node, BQToSnowContext context)
        {
            // Only statements that carry the exception-variables decoration are affected.
            return BQDecorations.GetDecorationStatWithExceptionVariables(node.Stat, context.ItemInstance);
        }

        protected override IssueName IssueToApply(BQStat node, BQToSnowContext ctx)
        {
            return IssueName.StatWithExceptionVariables;
        }
    }
}
