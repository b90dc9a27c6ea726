/*
 * Gives SET QUOTED_IDENTIFIER OFF its own issue code when the statement is inside a procedure
 * body, and otherwise keeps the issue the shared SET preprocess resolved.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlSetQuotedIdentifierPreprocess : TSqlSimpleSetStatementPreprocess
    {
        /// <summary>
        /// Overrides the delegate's priority with the level named for this preprocess.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.QuotedIdentifierPreprocess;

        protected override string Option => "QUOTED_IDENTIFIER";

        protected override IssueName AdjustIssue(
            TSqlSimpleSetStatement node,
            TSqlPreProcessContext ctx,
            IssueName resolvedIssue)
        {
            // Both conditions must hold: an OFF argument at top level, or ON inside a procedure,
            // keeps the resolved issue.
            if (TSqlSimpleSetStatementUtils.IsArgumentOff(node) &&
                TSqlSessionOptionRewriteAdmission.IsInsideAProcedureBody(ctx.GetParents()))
            {
                // Only OFF inside a procedure body gets its own issue.
                return IssueName.TSqlSetQuotedIdentifierOff;
            }

            return resolvedIssue;
        }
    }
}
