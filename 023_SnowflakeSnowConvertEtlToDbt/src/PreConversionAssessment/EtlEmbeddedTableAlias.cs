using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment;

/// <summary>
/// Embedded-table scope entry produced by <see cref="EtlEmbeddedTableAliasBuilder"/>. Columns resolves the names a query's projection names within its own embedded scope - the aliased table-valued call, or a join target's exposed columns - each to its canonical base column: <see cref="Miberia.AnsiSql.PreConversionAssessment.Mining.TableAliasResolution.ColumnReference.Base"/> (either tuple element may be null when that part of a reference is unresolved), shared outright with the item-level predicate resolution. The alias itself - a CDC table function's alias even carrying a fabricated base - is skipped, so neither predicate resolution nor the output table attribution ever treats it as a base table. PassThrough chains to the enclosing alias entry, so a name a projection forwards unchanged (SELECT *, a joined table's pass-through column) resolves through the enclosing query instead of being fabricated into a base-table column - the enclosing entry is what the output resolution already interprets names under. PlainTable is an alias of a plain base table (FROM dbo.X): its columns attribute to that table rather than being fabricated.
/// </summary>
internal sealed record EtlEmbeddedTableAlias(
    IReadOnlyDictionary<string, (string Table, string Column)?> Columns,
    EtlEmbeddedTableAlias PassThrough,
    string PlainTable = null)
{
    /// <summary>
    /// Embedded query names compare case-insensitively, the same rule the ANSI output resolution uses for the projection names a query exposes to its enclosing scope.
    /// </summary>
    internal static StringComparer ColumnComparer { get; } = StringComparer.OrdinalIgnoreCase;

    /// <summary>
    /// The base table this alias unambiguously stands for: its own mapped-output-row base table, or every chained entry agreeing on one single distinct base table (a base-table CTE joined in twice under two qualifiers names the same table both times). Null when the scope mixes several base tables or carries expressions with no base table at all, where a write to its rows is unsafe.
    /// </summary>
    internal string BaseTable
    {
        get
        {
            // A plain-table alias answers for itself outright; its null Columns and PassThrough
            // are never consulted.
            if (PlainTable is not null) return PlainTable;
            // A null map contributes nothing, and entries whose value is null carry no table, so
            // an unresolved column never counts as a base table.
            var bases = (Columns?.Values ?? [])
                .Where(column => column.HasValue)
                .Select(column => column.Value.Table);
            var chained = PassThrough?.BaseTable;
            // Two qualifiers naming the same table in different case collapse to one entry, so a
            // table joined twice still yields a single base.
            var distinct = bases.Concat(chained is null ? [] : [chained]).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            // A chain whose enclosing entry is itself ambiguous makes this one ambiguous too, even
            // when the local columns agree. An empty map with no chain gives zero distinct tables
            // and so null.
            return distinct.Count == 1 && (PassThrough is null || PassThrough.BaseTable is not null) ? distinct[0] : null;
        }
    }

    /// <summary>
    /// A scope that only names a plain base table: lets a join's ON condition attribute a qualified correlation name to its table even when a scope holds the target under several aliases.
    /// </summary>
    internal static EtlEmbeddedTableAlias Table(string baseTable) => new(null, null, baseTable);

    /// <summary>
    /// Column resolution over the chain: a name the per-scope map cannot resolve - SELECT *, a joined table's pass-through column - falls through to the enclosing scope instead of being fabricated against the alias's pseudo-table.
    /// </summary>
    internal (string Table, string Column)? Resolve(string column)
    {
        // Every name under a plain table attributes to that table unchanged, even names the table
        // may not have.
        if (PlainTable is not null) return (PlainTable, column);
        // A key present with a null value stops here and returns null rather than falling through,
        // so a column known to be unresolved is not re-resolved in the enclosing scope.
        if (Columns is not null && Columns.TryGetValue(column, out var resolved)) return resolved;
        return PassThrough?.Resolve(column);
    }

    /// <summary>
    /// The canonical base column a name projects, resolved across scopes: a chained name falls through to the enclosing alias like the output table resolution does instead of stopping at the first scope's per-column card. Null when the name has no base column anywhere along the chain. The DFlow mapped-column set is built from this so INSERT ... SELECT * and chained pass-throughs are complete, not undercounted.
    /// </summary>
    internal string BaseColumn(string column)
    {
        // Yields null both when nothing resolves and when the resolved pair has a null column
        // part.
        return Resolve(column) is { Column: { } baseColumn } ? baseColumn : null;
    }
}
