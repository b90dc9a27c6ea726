using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Replaces ISNULL with NVL whose fallback adds the converted integer day count to
/// <c>1900-01-01</c> through <c>DATEADD(DAY, n, ...)</c>.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlIsNullDatetimeDayCountFallbackReplacer
    : TSqlIsNullDatetimeFallbackReplacerBase
{
    /// <summary>
    /// Selected only when Read found an integer-typed, non-literal fallback.
    /// </summary>
    protected override TSqlIsNullDatetimeFallback.FallbackKind Kind
        => TSqlIsNullDatetimeFallback.FallbackKind.DayCount;

    protected override SqlFunctionExpr NewNode(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        ref TSqlIsNullDatetimeFallback localContext)
    {
        // The day count is the already converted second argument, so nested rewrites inside it are
        // kept; only the base instant is fixed at 1900-01-01.
        var fallback = localContext.BuildDayCountInstant(ConvertedFallback(node));
        return BuildNvl(node, ctx, fallback, FunctionMigrationStatus.Direct);
    }
}
