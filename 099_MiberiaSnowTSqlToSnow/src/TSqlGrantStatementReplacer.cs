/*
 * Reports SQL GRANT statements through the comment-out EWI base, at priority P5, with the
 * GrantStatementMigrationEWI issue. No IsApplicable override appears here.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;

using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlGrantStatementReplacer
        : BaseCommentOutEwiReplacer<SqlGrantStatement, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.P5;

        protected override IssueName IssueToApply(SqlGrantStatement node, TSqlToSnowContext ctx)
        {
            return IssueName.GrantStatementMigrationEWI;
        }
    }
}
