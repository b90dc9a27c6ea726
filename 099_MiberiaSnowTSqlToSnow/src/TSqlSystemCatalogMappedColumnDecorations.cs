using Miberia.Snow.Common.Utils;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

// Node-bound decoration marking a SQL Server catalog column that was resolved
// to an equivalent mapped catalog column.
public static class TSqlSystemCatalogMappedColumnDecorations
{
    /// <summary>
    /// Only a true flag is ever written; unmarked nodes read false.
    /// </summary>
    private const long SystemCatalogMappedColumnKey = 639678000000003383L;

    public static void SetSystemCatalogMappedColumn(this ICompound node, IDecorable instance)
        => node.SetDecoration(instance, SystemCatalogMappedColumnKey, true);

    public static bool IsSystemCatalogMappedColumn(this ICompound node, IDecorable instance)
        => node.GetDecoration(instance, SystemCatalogMappedColumnKey, false);
}
