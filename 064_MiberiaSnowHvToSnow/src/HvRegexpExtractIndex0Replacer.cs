/*
 * Rewrites three-argument regexp extract calls whose group index is exactly 0 through the base
 * class's BuildIndex0Expression. Compatibility warnings from the pattern are attached to the
 * result. HvRegexpExtractGroupReplacer covers positive indexes, so the two replacers split calls
 * by that value.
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

#region Extract whole match with group 0 variant
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class HvRegexpExtractIndex0Replacer : HvRegexpExtractBaseReplacer
{
    protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext ctx)
    {
        if (!IsApplicableToThreeArguments(node, ctx))
        {
            return false;
        }

        // Must have group index exactly 0
        var groupIndex = GetIndexValue(node);
        // Comparing the nullable index to 0 gives false when it is null, so a call whose index
        // could not be read as a number is not taken.
        return groupIndex == 0;
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
    {
        var srcExpr = ExtractExpression(FunctionArgumentUtils.GetArgumentAt(node, 0));
        var patternExpr = ExtractExpression(FunctionArgumentUtils.GetArgumentAt(node, 1));

        // Only the source and pattern are passed on; the third argument is not forwarded because
        // its value is known to be 0.
        var result = BuildIndex0Expression(srcExpr, patternExpr, ctx);
        AddRegexCompatibilityWarnings(patternExpr, result, ctx);
        return result;
    }
}
#endregion
