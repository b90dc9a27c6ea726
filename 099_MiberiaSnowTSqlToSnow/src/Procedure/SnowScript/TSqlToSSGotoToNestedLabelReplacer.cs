/*
 * Comments out each GOTO statement that the other goto rewrites do not claim, tagging it with an
 * unsupported-GOTO issue.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

[
    Export("Sy->Snow", typeof(IExtensibleAstDelegate)),
    Export("TSql->Snow", typeof(IExtensibleAstDelegate))
]
public class TSqlToSSGotoToNestedLabelReplacer : BaseCommentOutEwiReplacer<TSqlStat, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;
    /// <summary>
    /// Inside a procedure with goto labels, a goto is flagged only when the decomposed-name set
    /// exists and lacks its label. Elsewhere it is flagged only when the nested-label set holds its
    /// label. A null set flags nothing, since '== false' on a null result is false and '?? false'
    /// yields false.
    /// </summary>
    protected override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
    {
        // A goto with no label is never commented out.
        if (node.Stat is not SqlGoto gotoStatement || gotoStatement.Label == null)
        {
            return false;
        }

        // A GOTO whose label is claimed as a backward loop, forward skip or try exit is handled elsewhere.
        return !(context.GotoBackwardLoopLabels?.ContainsKey(gotoStatement.Label.GetName()) ?? false) &&
            !(context.GotoForwardSkipClaim?.ContainsLabel(gotoStatement.Label.GetName()) ?? false) &&
            !(context.GotoTryExitLabelClaim?.ContainsLabel(gotoStatement.Label.GetName()) ?? false) &&
            (context.IsInsideProcedureWithGotoLabel
                ? context.GotoDecomposedLabelNames?.Contains(gotoStatement.Label.GetName()) == false
                : context.GotoNestedLabelNames?.Contains(gotoStatement.Label.GetName()) ?? false)
        ;
    }

    /// <summary>
    /// Every matching goto gets the same unsupported-GOTO issue, whatever its label.
    /// </summary>
    protected override IssueName IssueToApply(TSqlStat node, TSqlToSnowContext ctx) => IssueName.TSqlGotoStatementIsNotSupported;
}
