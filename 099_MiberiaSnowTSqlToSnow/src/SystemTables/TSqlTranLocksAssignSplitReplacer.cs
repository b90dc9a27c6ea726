/*
 * Rewrites SET-variable statements whose value is a searched CASE and that
 * TSqlTranLocksDecorations has marked for the current ItemInstance. It is exported at high
 * priority to both the Sy->Snow and TSql->Snow pipelines. IsApplicable and ReplaceTopLevel repeat
 * the same lookups. A branch-split index produces BuildSplitAssignment for that arm; otherwise a
 * default mark produces BuildDefaultedAssignment.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTranLocksAssignSplitReplacer
    : TopLevelUnitReplaceAstDelegate<TSqlSetLocalVariableStatement, SqlStat, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;
    protected override object SelectionKey => AnyKey;

    protected override bool IsApplicable(TSqlSetLocalVariableStatement node, TSqlToSnowContext context)
    {
        if (node.IsError || !context.ShouldMigrateToSnowScript)
        {
            return false;
        }

        if (!TSqlTranLocksBranchSplitter.TryGetSearchedCaseAssignment(node, out var caseExpr))
        {
            return false;
        }

        // The split index must fall inside the CASE's arm count, e.g. three arms admit 0 to 2. An
        // out-of-range index leaves the statement untouched rather than falling back to the
        // default path.
        return TSqlTranLocksDecorations.TryGetTranLocksBranchSplit(node, context.ItemInstance, out var index)
            ? index < TSqlTranLocksBranchSplitter.CountAssignmentArms(caseExpr)
            : TSqlTranLocksDecorations.IsTranLocksAssignmentDefault(node, context.ItemInstance);
    }

    protected override bool ReplaceTopLevel(TSqlSetLocalVariableStatement node, TSqlToSnowContext ctx,
        out SqlStat result)
    {
        // The return value is ignored because IsApplicable already found the CASE, which is why
        // caseExpr is dereferenced with !.
        TSqlTranLocksBranchSplitter.TryGetSearchedCaseAssignment(node, out var caseExpr);

        if (TSqlTranLocksDecorations.TryGetTranLocksBranchSplit(node, ctx.ItemInstance, out var index))
        {
            result = TSqlTranLocksBranchSplitter.BuildSplitAssignment(node, caseExpr!, index, ctx);
        }
        else
        {
            result = TSqlTranLocksBranchSplitter.BuildDefaultedAssignment(node, caseExpr!, ctx);
        }

        return true;
    }
}
