/*
 * Handles BINARY_CHECKSUM calls whose decorated argument plan is FilteredExplicit. It keeps only
 * the arguments at the retained indexes and renames the call to HASH through the shared base.
 * IsApplicable validates indexes read from the node's decorations before NewNode indexes into the
 * argument list.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Contracts;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Rewrites <c>BINARY_CHECKSUM(c1, c2, ...)</c> with an explicit argument list
/// into Snowflake's <c>HASH(c1, c2, ...)</c> over the retained arguments.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlBinaryChecksumExplicitArgumentsReplacer
    : TSqlBinaryChecksumFunctionReplacerBase
{
    public override PriorityLevel SCPriority => PriorityLevel.Default;

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        if (!TSqlChecksumFunctionSupport.IsChecksumFunction(node))
            return false;
        if (TSqlDecorations.GetChecksumArgumentPlan(node, ctx.ItemInstance)
            != TSqlChecksumArgumentPlan.FilteredExplicit)
            return false;

        var retained = TSqlDecorations.GetChecksumRetainedArgumentIndexes(node, ctx.ItemInstance);
        // An empty retained list fails. Every index must also lie within the argument count and
        // point at a SqlArgument rather than some other SqlArgumentBase.
        return retained.Any()
            && retained.All(index => index >= 0
                && index < node.ArgumentList.Arguments.Count
                && node.ArgumentList.Arguments[index] is SqlArgument);
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        var original = TSqlChecksumFunctionReplacerBase.GetOriginalChecksumFunction(node, ctx);
        // Indexes come from the original call's decorations, while the arguments come from node.
        // For BINARY_CHECKSUM(a, b, c) with retained indexes 0 and 2, the result is HASH(a, c), in
        // retained order.
        var retained = TSqlDecorations.GetChecksumRetainedArgumentIndexes(original, ctx.ItemInstance);

        var argumentSource = Sequence.Create<SqlArgumentBase, SqlComma>(
            retained.Select(index => node.ArgumentList.Arguments[index]).ToList());
        var arguments = node.ArgumentList.Copy(argumentSource, ctx);

        return RenameToHash(node, arguments, ctx);
    }
}
