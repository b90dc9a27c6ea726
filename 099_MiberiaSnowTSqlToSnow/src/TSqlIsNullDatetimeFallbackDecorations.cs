/*
 * Attaches a TSqlIsNullDatetimeFallback value to a function call and reads it back with a try-get,
 * so a call that was never marked can be told apart from a marked one.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.Functions;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Decoration carrying the ISNULL datetime fallback reading of a function call.
/// </summary>
public static class TSqlIsNullDatetimeFallbackDecorations
{
    private const long IsNullDatetimeFallbackKey = 639957620000000001L;

    public static void SetIsNullDatetimeFallback(this SqlFunctionExpr node, IDecorable instance, TSqlIsNullDatetimeFallback reading)
        => node.SetDecoration(instance, IsNullDatetimeFallbackKey, reading);

    public static bool TryGetIsNullDatetimeFallback(this SqlFunctionExpr node, IDecorable instance, out TSqlIsNullDatetimeFallback reading)
    {
        // Starting from None means the out value is None when no decoration exists for the key.
        reading = TSqlIsNullDatetimeFallback.None;
        var decoration = instance.GetDecoration<TSqlIsNullDatetimeFallback>(IsNullDatetimeFallbackKey);
        // A null decoration yields false without any lookup.
        return decoration != null && decoration.TryGetValue(node, out reading);
    }
}
