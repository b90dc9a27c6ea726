/*
 * Resolves a kind predicate to a route only when that route's source catalog is the catalog the
 * enclosing SELECT reads. GetClaimedCatalogKey supplies that catalog key. TryGetClaimedRoute reads
 * the predicate with UPPER folding allowed and requires a type or xtype column. It then resolves
 * the codes and compares the route's catalog key with the claimed one.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Resolution against the single catalog the enclosing query reads from. A kind
/// predicate whose codes resolve to a different catalog is left untouched.
/// </summary>
public static class TSqlSystemObjectKindReroute
{
    /// <summary>
    /// Without a parent select body or a recorded key this yields the empty string, which matches
    /// no route's key.
    /// </summary>
    public static string GetClaimedCatalogKey(TSqlToSnowContext ctx)
        => ctx.GetParents().FirstOfType<SqlSelectBody>(ctx)?.GetSourceSystemBuiltinObjectKey(ctx.ItemInstance)
            ?? string.Empty;

    public static bool TryGetClaimedRoute(SqlExpr? predicate, TSqlToSnowContext ctx, out TSqlSystemObjectKindRoute? route, out IReadOnlyList<string> codes)
    {
        route = null;
        var catalogKey = GetClaimedCatalogKey(ctx);

        if (!TSqlSystemObjectKindPredicate.TryRead(predicate, out var kindColumn, out codes, out _, admitsUpperCaseFold: true)
            || kindColumn is null
            || !TSqlSystemObjectKindPredicate.IsKindColumn(TSqlSystemObjectKindPredicate.GetSimpleColumnName(kindColumn)))
            return false;

        // For example, type IN ('FN','TF','IF') in a query on SYS.FUNCTIONS resolves, but the same
        // list under SYS.TABLES fails the key check.
        return TSqlSystemObjectKindRoute.TryResolve(codes, out route)
            && route is not null
            && route.SourceCatalogKey.Equals(catalogKey, System.StringComparison.OrdinalIgnoreCase);
    }
}
