using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
///     Collects every declared physical column name from every <see cref="SqlTableOrQueryFactor" />
///     contributed by the supplied <see cref="SqlFromClause" />.
///     Column names are returned with the surrounding double quotes removed so callers
///     can compare them against normalized identifiers.
/// </summary>
public static class TdFromTableColumnNameCollector
{
    /// <summary>
    /// Returns an empty set when no table resolves to a symbol; lookups in the set ignore case.
    /// </summary>
    public static ISet<string> Collect(
        SqlFromClause fromClause,
        T12ToSnowReplacerContext context)
    {
        // Case-insensitive so that differing spellings of the same column across tables collapse
        // into a single entry.
        HashSet<string> columnNames = new(StringComparer.OrdinalIgnoreCase);

        foreach (SqlTableOrQueryFactor tableFactor in TdFromClauseTableEnumerator.GetTables(fromClause))
        {
            AddDeclaredColumnNames(tableFactor.TableOrQuery, context, columnNames);
        }

        return columnNames;
    }

    private static void AddDeclaredColumnNames(
        ISqlName? tableName,
        T12ToSnowReplacerContext context,
        ISet<string> columnNames)
    {
        // Factors with no table or query name contribute nothing.
        if (tableName is null)
        {
            return;
        }

        ITableSymbol? tableSymbol = SymbolUtils
            .GetSymbol<ITableSymbol>(context, tableName.GetName(NameFormat.SchemaObjectNameRef));

        // Names with no known symbol, such as undeclared tables, are skipped rather than treated
        // as errors.
        if (tableSymbol is null)
        {
            return;
        }

        foreach (string columnName in tableSymbol.TypeElementNameList)
        {
            // Strips quotes only at the ends, so a quoted "Col" and an unquoted Col are counted as
            // the same column.
            columnNames.Add(columnName.Trim('"'));
        }
    }
}
