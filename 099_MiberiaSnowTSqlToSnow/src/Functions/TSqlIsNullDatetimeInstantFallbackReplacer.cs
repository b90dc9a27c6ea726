using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Replaces ISNULL with NVL whose fallback is the resolved instant as a typed timestamp literal.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlIsNullDatetimeInstantFallbackReplacer
    : TSqlIsNullDatetimeFallbackReplacerBase
{
    protected override TSqlIsNullDatetimeFallback.FallbackKind Kind
        => TSqlIsNullDatetimeFallback.FallbackKind.Instant;

    protected override SqlFunctionExpr NewNode(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        ref TSqlIsNullDatetimeFallback localContext)
    {
        // The numeric literal becomes an exact typed timestamp, so the mapping is complete and
        // marked DirectMapping.
        return BuildNvl(node, ctx, localContext.BuildInstant(), FunctionMigrationStatus.Direct);
    }
}
