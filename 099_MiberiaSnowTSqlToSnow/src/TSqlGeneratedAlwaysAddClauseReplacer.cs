/*
 * Reports T-SQL GENERATED ALWAYS ADD clauses through the comment-out EWI base, with issue
 * GeneratedAlwaysAddUnsupported and the argument text "GENERATED ALWAYS ADD CLAUSE". Clauses that
 * TSqlSystemVersioningUtils recognizes as row-period add clauses are declined, so this replacer
 * never reports them.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Temporal;

using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlGeneratedAlwaysAddClauseReplacer
        : BaseCommentOutEwiReplacer<TSqlGeneratedAlwaysAddClause, TSqlToSnowContext>
    {
        protected override bool IsApplicable(TSqlGeneratedAlwaysAddClause node, TSqlToSnowContext context)
        {
            // A row-period add clause returns false here and gets no GeneratedAlwaysAddUnsupported
            // issue from this class.
            return !TSqlSystemVersioningUtils.IsRowPeriodAddClause(node);
        }

        protected override IssueName IssueToApply(TSqlGeneratedAlwaysAddClause node, TSqlToSnowContext ctx)
        {
            return IssueName.GeneratedAlwaysAddUnsupported;
        }

        protected override string[] EwiArguments(TSqlGeneratedAlwaysAddClause node, TSqlToSnowContext ctx)
            => new[] { "GENERATED ALWAYS ADD CLAUSE" };
   }
}
