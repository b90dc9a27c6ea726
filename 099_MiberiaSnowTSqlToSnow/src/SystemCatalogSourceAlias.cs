using System;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Gives a catalog source its query-local name when the query declares one,
/// because that is the name its columns are qualified by.
/// </summary>
public static class SystemCatalogSourceAlias
{
    /// <summary>
    /// Whether <paramref name="alias"/> names this source in its query, the
    /// match ignoring case and the delimiters either writing carries.
    /// </summary>
    public static bool Matches(ISqlTableReference source, string alias)
    {
        var wanted = CommonUtils.StripIdentifierDelimiters(alias);
        var declared = source.GetTableAlias()?.GetName();
        // A declared alias hides the object's own name, so only the alias is compared when there
        // is one.
        if (!string.IsNullOrEmpty(declared))
        {
            return CommonUtils.StripIdentifierDelimiters(declared!)
                .Equals(wanted, StringComparison.OrdinalIgnoreCase);
        }

        // With no alias the source's own name qualifies its columns; a missing or empty name never
        // matches.
        var named = source.GetName()?.GetName();
        return !string.IsNullOrEmpty(named) && CommonUtils.StripIdentifierDelimiters(named!)
            .Equals(wanted, StringComparison.OrdinalIgnoreCase);
    }
}
