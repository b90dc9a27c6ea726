/*
 * Under both contracts, comments out T-SQL WITH PARTITIONS clauses through the shared comment-out
 * base, reporting WITH_PARTITIONS_IS_NOT_SUPPORTED with "WITH PARTITIONS" as the argument.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlWithPartitionsClauseReplacer : BaseCommentOutEwiReplacer<TSqlWithPartitionsClause, TSqlToSnowContext>
    {
        /// <summary>
        /// This matches the Highest - 90 priority that the WITH handlers here use.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Highest - 90;

        protected override string[] EwiArguments(TSqlWithPartitionsClause node, TSqlToSnowContext ctx) => ["WITH PARTITIONS"];

        protected override IssueName IssueToApply(TSqlWithPartitionsClause node, TSqlToSnowContext ctx) => IssueName.WITH_PARTITIONS_IS_NOT_SUPPORTED;
    }
}
