/*
 * Comments out ROLLBACK statements that are not inside an explicit transaction, and flags them
 * with an EWI. The base replacer calls IsApplicable to choose nodes and IssueToApply to pick the
 * issue name.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Comments out Rollback statements outside explicit transactions to
    /// preserve the transaction behaviour
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlRollbackReplacer : BaseCommentOutEwiReplacer<SqlRollback, TSqlToSnowContext>
    {
        protected override bool IsApplicable(SqlRollback node, TSqlToSnowContext context)
        {
            // Whether the node is inside an explicit transaction is read from decorations stored
            // on the current ItemInstance.
            return !TSqlDecorations.IsInsideExplicitTransaction(node, context.ItemInstance);
        }
        protected override IssueName IssueToApply(SqlRollback node, TSqlToSnowContext ctx)
        {
            // Every applicable ROLLBACK gets the same issue.
            return IssueName.TSqlRollbackNotApplicable;
        }
    }
}
