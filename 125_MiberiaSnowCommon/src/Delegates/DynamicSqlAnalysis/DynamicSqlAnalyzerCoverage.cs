/*
 * Decides whether the legacy embedded-SQL transform should be skipped for an expression: only when
 * the dynamic-SQL analyzer ran for the context and also marked that expression as absorbed.
 */
using Zenletia.Common.AST;

namespace Miberia.Snow.Common.Delegates.DynamicSqlAnalysis;

public static class DynamicSqlAnalyzerCoverage
{
    public static bool DidAnalyzerRun(ToSnowContext ctx) =>
        Decorations.WasAnalyzedForDynamicSql(ctx);

    /// <summary>
    /// A null expression is never absorbed, so the skip check returns false for it.
    /// </summary>
    public static bool IsAbsorbedByAnalyzer(ICompound expr, IDecorable instance) =>
        expr != null && Decorations.IsAbsorbedByDynamicSqlAnalyzer(expr, instance);

    public static bool ShouldSkipLegacyEmbeddedTransform(ICompound expr, ToSnowContext ctx) =>
        DidAnalyzerRun(ctx) && IsAbsorbedByAnalyzer(expr, ctx.ItemInstance);
}
