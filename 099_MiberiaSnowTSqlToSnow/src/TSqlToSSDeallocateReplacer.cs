/*
 * Replaces a T-SQL DEALLOCATE cursor statement through the comment-out base replacer, tagging it
 * with the DeallocateCursorNotSupported issue.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSDeallocateReplacer : BaseCommentOutEwiReplacer<TSqlDeallocate, TSqlToSnowContext>
    {
        public override Common.PriorityLevel SCPriority => Common.PriorityLevel.PreAny;
        /// <summary>
        /// Every DEALLOCATE gets this same issue, whatever its cursor.
        /// </summary>
        protected override IssueName IssueToApply(TSqlDeallocate node, TSqlToSnowContext ctx)
            => IssueName.DeallocateCursorNotSupported;
    }
}
