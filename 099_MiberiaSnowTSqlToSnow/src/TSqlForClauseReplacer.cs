/*
 * For each T-SQL FOR clause, supplies the issue that the inherited base applies, which is not
 * supported, and the single argument FOR CLAUSE shown with it.
 */
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlForClauseReplacer : BaseCommentOutEwiReplacer<TSqlForClause, TSqlToSnowContext>
    {
        protected override IssueName IssueToApply(TSqlForClause node, TSqlToSnowContext ctx)
            => IssueName.NotSupported;

        protected override string[] EwiArguments(TSqlForClause node, TSqlToSnowContext ctx)
            => ["FOR CLAUSE"];
    }
}
