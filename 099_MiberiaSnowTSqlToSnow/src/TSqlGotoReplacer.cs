/*
 * Reports GOTO statements wrapped in a TSqlStat through the comment-out EWI base with the
 * GotoUnsupported issue. IsApplicable declines any other statement, and it declines every GOTO
 * inside a procedure flagged with a goto label, a jump to a backward loop label and any jump that
 * the context classifies as a forward skip.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;

using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlGotoReplacer :
        BaseCommentOutEwiReplacer<TSqlStat, TSqlToSnowContext>
    {
        protected override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        {
            if (node.Stat is not AnsiSql.AST.SqlGoto gotoNode || context.IsInsideProcedureWithGotoLabel)
            {
                return false;
            }

            if (IsRetryLoopJump(gotoNode, context))
            {
                return false;
            }

            if (context.IsForwardSkipJump(gotoNode))
            {
                return false;
            }

            return true;
        }

        private static bool IsRetryLoopJump(AnsiSql.AST.SqlGoto gotoNode, TSqlToSnowContext context)
        {
            // The label is looked up by its NormalSingleLine name; a GOTO without a label, or a
            // null GotoBackwardLoopLabels map, is not treated as a retry jump.
            return gotoNode.Label != null
                && (context.GotoBackwardLoopLabels?.ContainsKey(
                        gotoNode.Label.GetName(NameFormat.NormalSingleLine)) ?? false);
        }

        protected override IssueName IssueToApply(TSqlStat node, TSqlToSnowContext ctx)
        {
            return IssueName.GotoUnsupported;
        }
    }
}
