using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Replaces ISNULL with NVL keeping the converted fallback, and flags it because the numeric
/// fallback cannot be turned into an exact datetime instant.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlIsNullDatetimeUnresolvedFallbackReplacer
    : TSqlIsNullDatetimeFallbackReplacerBase
{
    protected override TSqlIsNullDatetimeFallback.FallbackKind Kind
        => TSqlIsNullDatetimeFallback.FallbackKind.Unresolved;

    protected override SqlFunctionExpr NewNode(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        ref TSqlIsNullDatetimeFallback localContext)
    {
        // The converted numeric fallback is kept as is, so the result may not match T-SQL date
        // semantics; hence PartialSupport.
        var result = BuildNvl(node, ctx, ConvertedFallback(node), FunctionMigrationStatus.Transformation);
        // The issue is attached to the result node, and placed before it, so the warning appears
        // next to the emitted NVL.
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.IsNullDatetimeFallbackUnresolved, CommentPos.BEFORE);
        return result;
    }
}
