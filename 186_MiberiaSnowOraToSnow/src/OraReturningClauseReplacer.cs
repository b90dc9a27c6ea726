/*
 * Comments out the RETURNING clause of an Oracle UPDATE or DELETE and attaches the ReturningClause
 * issue, whose single argument is the clause's friendly name.
 */
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Constants;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using PriorityLevel = Miberia.Snow.Common.PriorityLevel;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraReturningClauseReplacer : BaseCommentOutEwiReplacer<OraReturningClause, OraToSnowContext>
    {
        /// <summary>
        /// Skipped while the context is rewriting RETURNING INTO, and for clauses under any other
        /// parent.
        /// </summary>
        protected override bool IsApplicable(OraReturningClause node, OraToSnowContext context)
            => !context.IsRewritingReturningInto
            && context.Parent is OraUpdateStatement or OraDeleteStatement;

        protected override IssueName IssueToApply(OraReturningClause node, OraToSnowContext ctx)
            => IssueName.ReturningClause;

        protected override string[] EwiArguments(OraReturningClause node, OraToSnowContext ctx)
            => [node.GetFriendlyName()];
    }
}
