using System;
using System.Collections.Generic;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Validates the derived-table projection shape required by
/// <see cref="ApplyQualifyTransformer"/>.
/// </summary>
internal static class ApplyProjectionAnalyzer
{
    /// <summary>
    /// Accepts explicit projected columns and wildcards coming from inner sources.
    /// Outer-alias wildcards stay out of scope because QUALIFY always checks the
    /// join-product row.
    /// </summary>
    public static bool TryClassifyProjection(
        Sequence<SqlExpr, SqlComma> columns,
        ISet<string> innerAliases,
        out bool hasSafeWildcard)
    {
        // Stays false when every wildcard is skipped or absent; a single qualifying wildcard sets
        // it for the whole list.
        hasSafeWildcard = false;
        foreach (var column in columns)
        {
            // Only entries that actually carry an asterisk matter here; explicit columns are
            // always acceptable.
            if (column is not ISqlSelectAllColumns { HasAsterisk: true })
                continue;

            if (column is SqlQualifiedAsterisk wildcard)
            {
                var qualifier = wildcard.ReferencedTable;
                // An unqualified or outer-qualified star could pull outer columns into the
                // projection, so the whole rewrite is refused.
                if (string.IsNullOrEmpty(qualifier) || !innerAliases.Contains(qualifier))
                    return false;
            }

            hasSafeWildcard = true;
        }

        return true;
    }

    /// <summary>
    /// Collects projected names for ORDER BY validation. Wildcards are not
    /// enumerated because SnowConvert does not know the source table's columns.
    /// </summary>
    public static HashSet<string> CollectProjectedNames(Sequence<SqlExpr, SqlComma> columns)
    {
        // Case-insensitive so that ORDER BY Col matches a projected col, following T-SQL's usual
        // identifier handling.
        var projected = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var column in columns)
        {
            var name = ExtractProjectedName(column);
            // Expressions without an alias or name contribute nothing and are silently dropped
            // rather than rejected.
            if (!string.IsNullOrEmpty(name))
                projected.Add(name);
        }

        return projected;
    }

    private static string ExtractProjectedName(SqlExpr column)
    {
        // An alias wins over the underlying expression, so "t.a AS b" is recorded as b, not a.
        if (column is SqlExprAlias { Alias: { HasValue: true, Value.Name: { } aliasName } })
            return TSqlIdentifierName.Undelimit(aliasName.GetName(NameFormat.Original));

        // For a multi-part reference only the last part is the visible column name, e.g. dbo.t.col
        // gives col.
        if (column is SqlQualifiedNameExprBase qualified
            && qualified.GetRightPart() is { } rightPart)
        {
            return TSqlIdentifierName.Undelimit(rightPart.GetName(NameFormat.Original));
        }

        if (column is SqlSingleNameExpr { Name: ISqlName { } singleName })
            return TSqlIdentifierName.Undelimit(singleName.GetName(NameFormat.Original));

        return null;
    }
}
