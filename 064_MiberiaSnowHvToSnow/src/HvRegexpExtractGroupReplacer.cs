/*
 * Rewrites regexp extract calls that take three arguments and whose group index is a positive
 * number. IsApplicable accepts or rejects a call using helpers from HvRegexpExtractBaseReplacer.
 * NewNode then pulls out the source, the pattern and the group argument, and hands them to
 * BuildGroupExpression. Regex compatibility warnings derived from the pattern are attached to the
 * built result.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Hv.SymbolTable;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.SymbolTable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow;

#region Extract group with regex variant
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class HvRegexpExtractGroupReplacer : HvRegexpExtractBaseReplacer
{
    /// <summary>
    /// A null index, meaning GetIndexValue found no number, is rejected here. So is 0, which
    /// HvRegexpExtractIndex0Replacer takes instead; for example, an index of 2 passes and an index
    /// of 0 does not.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext ctx)
    {
        if (!IsApplicableToThreeArguments(node, ctx))
        {
            return false;
        }
        // Must have a group index greater than 0
        var groupIndex = GetIndexValue(node);
        return groupIndex != null && groupIndex.Value > 0;
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
    {
        var srcExpr = ExtractExpression(FunctionArgumentUtils.GetArgumentAt(node, 0));
        var patternExpr = ExtractExpression(FunctionArgumentUtils.GetArgumentAt(node, 1));

        // The group argument is read as a plain expression rather than through ExtractExpression.
        // It becomes null when the call has no third argument.
        SqlExpr? groupNumberExpr = FunctionArgumentUtils.GetArgumentAt(node, 2) != null
            ? FunctionArgumentUtils.GetExpression(FunctionArgumentUtils.GetArgumentAt(node, 2)!)
            : null;

        var result = BuildGroupExpression(srcExpr, patternExpr, groupNumberExpr, ctx);
        // Warnings are derived from the original pattern expression but attached to the new result
        // node.
        AddRegexCompatibilityWarnings(patternExpr, result, ctx);
        return result;
    }
}
#endregion
