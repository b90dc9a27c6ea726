/*
 * Comments out every SAVE TRANSACTION node and attaches the unsupported-in-Snowflake EWI. No
 * IsApplicable override is declared here, so node selection is left to the base class.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Comments out SAVE TRANSACTION statements preserving the expected behaviour
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSaveTransactionReplacer : BaseCommentOutEwiReplacer<TSqlSaveTransaction, TSqlToSnowContext>
    {
        /// <summary>
        /// The same issue is returned regardless of the node.
        /// </summary>
        protected override IssueName IssueToApply(TSqlSaveTransaction node, TSqlToSnowContext ctx)
        {
            return IssueName.TSqlSaveTransactionSnowflakeNotSupported;
        }
    }
}
