namespace Miberia.Snow.TSqlToSnow.Utils;

using System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

/// <summary>
/// Identifier equality for common-table-expression names and their references,
/// compared through the symbol table's keys.
/// </summary>
public static class TSqlCommonTableExpressionNames
{
    /// <summary>
    /// The symbol-table key of the CTE's query name, or null when the name or
    /// its key is empty.
    /// </summary>
    public static string GetKey(SqlCommonTableExpression cte, SqlSymbolKeyFactory keyFactory)
    {
        var queryName = cte.QueryName?.GetName(NameFormat.Normal);
        if (string.IsNullOrEmpty(queryName))
        {
            return null;
        }

        // If the key factory returns no key or an empty key, the result is null. Callers then
        // match nothing.
        var key = keyFactory.CreateKey(queryName)?.Key;
        return string.IsNullOrEmpty(key) ? null : key;
    }

    /// <summary>
    /// Whether the reference's table or view name has the same symbol-table
    /// key as this CTE.
    /// </summary>
    public static bool Names(SqlTableOrQueryFactor reference, string cteKey, SqlSymbolKeyFactory keyFactory)
    {
        // Only the table or view name is compared. Reference and definition are both turned into
        // keys by the same factory, so the key rules decide equality.
        var name = reference.TableOrQuery?.GetName(NameFormat.Excluded);

        // An empty reference name never matches, even when the CTE key is null.
        return !string.IsNullOrEmpty(name)
               && string.Equals(keyFactory.CreateKey(name)?.Key, cteKey, StringComparison.Ordinal);
    }
}
