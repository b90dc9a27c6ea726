using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Decoration marking index-property calls that probe statistics.
/// </summary>
public static class TSqlIndexPropertyDecorations
{
    /// <summary>
    /// Keys are long constants that must not collide with keys in other decoration classes.
    /// </summary>
    private const long IsStatisticsOnIndexRowKey = 639666140000000001L;

    /// <summary>
    /// Marks the function call as an index-property statistics probe.
    /// </summary>
    public static void MarkIsStatisticsOnIndexRow(this SqlFunctionExpr node, IDecorable instance)
        => node.SetDecoration(instance, IsStatisticsOnIndexRowKey, true);

    /// <summary>
    /// Whether the function call was marked as an index-property statistics probe.
    /// </summary>
    public static bool IsStatisticsOnIndexRow(this SqlFunctionExpr node, IDecorable instance)
        => node.GetDecoration(instance, IsStatisticsOnIndexRowKey, false);
}
