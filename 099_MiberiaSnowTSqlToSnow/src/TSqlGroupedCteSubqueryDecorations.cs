using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Decorations for T-SQL grouped-CTE select-list correlated aggregates: the
/// subquery markers for outer references that are grouping keys and for a
/// withheld safe shape, and the select marker for the group-first rewrite.
/// </summary>
public static class TSqlGroupedCteSubqueryDecorations
{
    /// <summary>
    /// Each key must stay distinct from every other decoration key, since the key alone picks the
    /// slot a value is stored under.
    /// </summary>
    private const long OuterReferencesAreGroupKeysKey = 639660500000000001L;
    private const long SafeShapeWithheldKey = 639660500000000002L;
    private const long GroupFirstRewriteKey = 639660500000000003L;

    /// <summary>
    /// Only ever writes true; an unmarked subquery reads back as false through the default on the
    /// getter.
    /// </summary>
    public static void SetOuterReferencesAreGroupKeys(this SqlSubQuery node, IDecorable instance)
        => node.SetDecoration(instance, OuterReferencesAreGroupKeysKey, true);

    public static bool GetOuterReferencesAreGroupKeys(this SqlSubQuery node, IDecorable instance)
        => node.GetDecoration(instance, OuterReferencesAreGroupKeysKey, false);

    public static void SetSafeShapeWithheld(this SqlSubQuery node, IDecorable instance)
        => node.SetDecoration(instance, SafeShapeWithheldKey, true);

    /// <summary>
    /// False both when the marker was never set and when no decoration exists for this node.
    /// </summary>
    public static bool GetSafeShapeWithheld(this SqlSubQuery node, IDecorable instance)
        => node.GetDecoration(instance, SafeShapeWithheldKey, false);

    public static void SetGroupFirstRewrite(this SqlSelect node, IDecorable instance)
        => node.SetDecoration(instance, GroupFirstRewriteKey, true);

    /// <summary>
    /// Read on the select, not the subquery, so the rewrite pass checks one marker per select list.
    /// </summary>
    public static bool GetGroupFirstRewrite(this SqlSelect node, IDecorable instance)
        => node.GetDecoration(instance, GroupFirstRewriteKey, false);
}
