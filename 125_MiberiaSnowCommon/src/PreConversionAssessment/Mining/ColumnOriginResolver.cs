using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// The declaring table and column of an operand column, resolved to its base origin.
/// </summary>
public readonly record struct ColumnOrigin(string Table, string Column);

/// <summary>
/// Resolves a FETCH INTO operand column to its base origin: the column's declaring
/// table, a common table expression chased to its base table, and a temp table's
/// column chased to its base origin via backward chaining.
/// </summary>
public interface IColumnOriginResolver
{
    /// <summary>
    /// The column's declaring base table and column with no temp-table chasing.
    /// </summary>
    ColumnOrigin ResolveBaseColumnIdentity(IColumnSymbol column);

    /// <summary>
    /// The column's declaring base table and column, chased through temp tables to
    /// their base origin via the temp origin records.
    /// </summary>
    ColumnOrigin ResolveBaseTableAndColumn(IColumnSymbol column, IReadOnlyCollection<TempColumnOriginRecord> tempOrigins);

    /// <summary>
    /// The base endpoint of either side of a cross-table MERGE equality join; an operand
    /// qualified by a common table expression resolves to the expression's base table.
    /// </summary>
    ColumnOrigin ResolveMergeEndpoint(SqlExpr operand, IColumnSymbol column, IReadOnlyCollection<TempColumnOriginRecord> tempOrigins, IAnsiSymbolResolver resolver);

    /// <summary>
    /// Chases a temporary table's column to its base origin by backward chaining through
    /// the temp origin records.
    /// </summary>
    ColumnOrigin ResolveTempEndpoint(string table, string column, IReadOnlyCollection<TempColumnOriginRecord> tempOrigins);
}

/// <summary>
/// The FETCH-origin resolver: the column identity, temp backward chaining, and
/// common table expression chase each written once.
/// </summary>
[Export(typeof(IColumnOriginResolver))]
public sealed class ColumnOriginResolver : IColumnOriginResolver
{
    public ColumnOrigin ResolveBaseColumnIdentity(IColumnSymbol column)
    {
        var resolved = ResolveToBaseColumn(column);
        // OriginName is preferred so an aliased column reports its declared name, falling back to
        // the symbol name.
        return new ColumnOrigin(MiningResolution.GetQualifiedDeclaringTableName(resolved),
            resolved.OriginName ?? resolved.Name);
    }

    public ColumnOrigin ResolveBaseTableAndColumn(IColumnSymbol column, IReadOnlyCollection<TempColumnOriginRecord> tempOrigins)
    {
        var identity = ResolveBaseColumnIdentity(column);
        // Temp chasing starts from the declaring identity, so a lazy alias is resolved before the
        // temp records are consulted.
        return ResolveTempEndpoint(identity.Table, identity.Column, tempOrigins);
    }

    public ColumnOrigin ResolveMergeEndpoint(SqlExpr operand, IColumnSymbol column,
        IReadOnlyCollection<TempColumnOriginRecord> tempOrigins, IAnsiSymbolResolver resolver)
    {
        // A CTE-qualified operand is tried first; only when that fails does the temp-table chase
        // apply.
        if (TryResolveCteBase(operand, column, resolver, out var table, out var baseColumn))
            return new ColumnOrigin(table, baseColumn);
        return ResolveBaseTableAndColumn(column, tempOrigins);
    }

    public ColumnOrigin ResolveTempEndpoint(string table, string column, IReadOnlyCollection<TempColumnOriginRecord> tempOrigins)
    {
        // A repeated table means the backward chain has cycled; the chase stops there
        // rather than walking unbounded.
        var visited = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // Each step replaces both table and column, so a chain such as t1.a to t2.b to orders.id
        // ends at orders.id; the loop stops at an empty table or one with no recorded origin.
        while (!string.IsNullOrEmpty(table) && visited.Add(table) && TryResolveTempBase(tempOrigins, table, column, out var baseTable, out var baseColumn))
        {
            table = baseTable;
            column = baseColumn;
        }
        return new ColumnOrigin(table, column);
    }

    /// <summary>
    /// The column's declaring base column: a lazy column name resolves to its referenced
    /// column, otherwise the symbol itself serves.
    /// </summary>
    private static IColumnSymbol ResolveToBaseColumn(IColumnSymbol column) =>
        column is ILazyColumnNameSymbol lazyColumn && lazyColumn.GetReferencedColumn() is { } referenced && !ReferenceEquals(referenced, column)
            ? referenced
            : column;

    /// <summary>
    /// Chases a left part that names a common table expression over a real base table
    /// to that base. A base column that resolves back onto its own CTE stays unresolved.
    /// </summary>
    private static bool TryResolveCteBase(SqlExpr operand, IColumnSymbol column, IAnsiSymbolResolver resolver,
        out string? table, out string? baseColumnName)
    {
        table = null;
        baseColumnName = null;
        if ((operand as SqlQualifiedNameExprBase)?.GetLeftPart() is not { } left) return false;
        if (MiningResolution.GetCteSymbol(left, resolver) is not { } cte) return false;
        // The CTE's column is matched by name only, case-insensitively, and the first match wins.
        var baseColumn = cte.Query?.Symbols?.OfType<IColumnSymbol>()
            .FirstOrDefault(candidate => string.Equals(candidate.Name, column.Name, StringComparison.OrdinalIgnoreCase));
        if (baseColumn is null) return false;
        var baseTable = MiningResolution.GetQualifiedDeclaringTableName(baseColumn);
        // A CTE whose column declares back onto the CTE itself has no real base table, so the
        // caller falls back to the ordinary chase.
        if (string.IsNullOrEmpty(baseTable) || string.Equals(baseTable, cte.CteName, StringComparison.OrdinalIgnoreCase)) return false;
        table = baseTable;
        baseColumnName = baseColumn.Name;
        return true;
    }

    private static bool TryResolveTempBase(IReadOnlyCollection<TempColumnOriginRecord> origins, string tempTable, string tempColumn,
        out string? baseTable, out string? baseColumn)
    {
        baseTable = null;
        baseColumn = null;
        // A best-effort mapping can record several origins for one temp column; the
        // lexicographic pick keeps every run identical instead of taking the first in
        // enumeration order.
        var origin = origins
            .Where(origin => string.Equals(origin.TempTable, tempTable, StringComparison.OrdinalIgnoreCase)
                && string.Equals(origin.TempColumn, tempColumn, StringComparison.OrdinalIgnoreCase))
            .OrderBy(origin => origin.BaseTable, StringComparer.Ordinal)
            .ThenBy(origin => origin.BaseColumn, StringComparer.Ordinal)
            .FirstOrDefault();
        if (origin is null) return false;
        baseTable = origin.BaseTable;
        baseColumn = origin.BaseColumn;
        return true;
    }
}
