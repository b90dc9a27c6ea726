/*
 * Handles BINARY_CHECKSUM(*) calls whose decorated plan is FilteredWildcard and that carry at
 * least one excluded column. Those columns are handed to BuildWildcardHash from the shared base,
 * which produces the HASH call.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Contracts;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Rewrites <c>BINARY_CHECKSUM(*)</c> paired with per-call column
/// exclusions into a Snowflake <c>HASH</c> built from the excluded columns.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlBinaryChecksumWildcardReplacer
    : TSqlBinaryChecksumFunctionReplacerBase
{
    public override PriorityLevel SCPriority => PriorityLevel.Default;

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        if (!TSqlChecksumFunctionSupport.IsChecksumFunction(node))
            return false;
        if (TSqlDecorations.GetChecksumArgumentPlan(node, ctx.ItemInstance)
            != TSqlChecksumArgumentPlan.FilteredWildcard)
            return false;
        if (!TSqlDecorations.GetChecksumExcludedColumns(node, ctx.ItemInstance).Any())
            return false;
        // Exactly one argument is required, and it must be a SqlArgument wrapping a
        // select-all-columns expression such as *; otherwise this delegate does not apply.
        if (node.ArgumentList.Arguments.Count != 1)
            return false;
        return node.ArgumentList.Arguments.First is SqlArgument argument
            && argument.Expr is ISqlSelectAllColumns;
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        var original = TSqlChecksumFunctionReplacerBase.GetOriginalChecksumFunction(node, ctx);
        // Excluded columns are read from the original call's decorations, while IsApplicable
        // checked the ones on node to be non-empty.
        var excluded = TSqlDecorations.GetChecksumExcludedColumns(original, ctx.ItemInstance);
        return BuildWildcardHash(node, excluded, ctx);
    }
}
