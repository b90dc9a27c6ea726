/*
 * Shared base for preprocesses that decorate one SET option's statements with an issue comment.
 * Visit filters by the subclass's Option and skips statements that already carry the
 * quoted-identifier issue. It then asks TSqlSetOptionIssues for the issue that matches the
 * argument state and lets AdjustIssue replace it. Finally it writes the decoration, adding the
 * option name and argument text as comment arguments when the issue calls for them.
 */
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow
{
    public abstract class TSqlSimpleSetStatementPreprocess : BaseSearchAstDelegate<TSqlSimpleSetStatement, TSqlPreProcessContext>
    {
        protected abstract string Option { get; }

        protected override void Visit(TSqlSimpleSetStatement node, TSqlPreProcessContext ctx)
        {
            // Only apply to the specific SET option this subclass is responsible for.
            if (!TSqlSimpleSetStatementUtils.IsOption(node, Option))
            {
                return;
            }

            // A statement already flagged with this issue is left as it is.
            if (Decorations.GetIssueCodeForComment(node, ctx.ItemInstance) == IssueName.TSqlSetQuotedIdentifier)
            {
                return;
            }

            // The argument's text is captured here so it can be passed as a comment argument
            // below.
            var argumentIsOff = TSqlSetOptionIssues.IsOnState(node.Argument, out var optionText);

            if (!TSqlSetOptionIssues.TryGetIssue(Option, argumentIsOff, out var issue, out var includesOptionText))
            {
                // An option or state with no mapped issue leaves the statement undecorated, and
                // AdjustIssue is not called.
                return;
            }

            issue = AdjustIssue(node, ctx, issue);

            if (includesOptionText)
            {
                Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, issue, [Option, optionText]);
            }
            else
            {
                Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, issue);
            }
        }

        /// <summary>
        /// Hook that runs only after an issue was found; the default returns it unchanged.
        /// </summary>
        protected virtual IssueName AdjustIssue(
            TSqlSimpleSetStatement node,
            TSqlPreProcessContext ctx,
            IssueName resolvedIssue)
        {
            return resolvedIssue;
        }
    }
}
