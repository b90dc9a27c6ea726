/*
 * Replaces an IF statement carrying a branch-split decoration for the current ItemInstance with
 * the statement built by TSqlTranLocksBranchSplitter.BuildSplitIf. It is exported at high priority
 * to both the Sy->Snow and TSql->Snow pipelines.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.TSqlToSnow;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTranLocksBranchSplitReplacer
    : TopLevelUnitReplaceAstDelegate<SqlBaseIf, SqlStat, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;
    protected override object SelectionKey => AnyKey;

    protected override bool IsApplicable(SqlBaseIf node, TSqlToSnowContext context)
    {
        if (node.IsError || !context.ShouldMigrateToSnowScript)
        {
            return false;
        }

        // Using <= admits one index more than the ELSE IF count: with two ELSE IF arms, indexes 0
        // to 2 pass.
        return TSqlTranLocksDecorations.TryGetTranLocksBranchSplit(node, context.ItemInstance, out var index)
            && index <= node.ElseIf.Count;
    }

    protected override bool ReplaceTopLevel(SqlBaseIf node, TSqlToSnowContext ctx, out SqlStat result)
    {
        // The result is ignored because IsApplicable has already confirmed the decoration and its
        // index range.
        TSqlTranLocksDecorations.TryGetTranLocksBranchSplit(node, ctx.ItemInstance, out var index);

        result = TSqlTranLocksBranchSplitter.BuildSplitIf(node, index);
        return true;
    }
}
