/*
 * Builds the input for HybridTableIndexAnalyzer from a parsed table element list, gathering
 * primary key columns and deduplicated foreign keys, and always leaves source indexes empty.
 * Primary key columns come from the first of three sources, tried in a fixed order, that yields
 * any. Table-level foreign key constraints are collected before column-level ones, and one set of
 * canonical ordered keys removes duplicates across both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common.Utils;

/// <summary>
/// Collects primary key and foreign key facts from a table element list for hybrid index analysis.
/// </summary>
public static class HybridTableIndezalnoTiaisInputBuilder
{
    public static HybridTableIndezalnoTiaisInput Build(
        SqlTableElementList elements,
        IdentifierNameComparer? nameComparer = null)
    {
        ArgumentNullException.ThrowIfNull(elements);

        // The comparer only affects foreign key deduplication. Primary key names are returned as
        // written and canonicalized later by the analyzer.
        var comparer = nameComparer ?? new IdentifierNameComparer(SqlSymbolKeyFactory.Instance);
        return new HybridTableIndezalnoTiaisInput(
            CollectPrimaryKeyColumns(elements),
            CollectForeignKeys(elements, comparer),
            Array.Empty<HybridSourceIndexFact>());
    }

    private static IReadOnlyList<string> CollectPrimaryKeyColumns(SqlTableElementList elements)
    {
        // First choice is the list's own primary key columns, returned unchanged when non-empty.
        var primaryKeyColumns = elements.GetPrimaryKeyColumns();
        if (primaryKeyColumns.Count > 0)
        {
            return primaryKeyColumns;
        }

        // Fallback: the first table-level PRIMARY KEY constraint that has at least one column. An
        // empty constraint is passed over and the search continues.
        foreach (var (constraintType, columns) in SqlTableElementListHybridConstraintExtensions.GetEffectiveTableConstraintsByColumn(elements))
        {
            if (constraintType == SqlConstraintType.PrimaryKey)
            {
                var columnList = columns.ToList();
                if (columnList.Count > 0)
                {
                    return columnList;
                }
            }
        }

        // Last resort: every column whose effective constraint flags include PrimaryKey, in
        // declaration order. This is an empty list when the table has no primary key.
        return elements.TableElements
            .OfType<SqlColumnDefinition>()
            .Where(column => (SqlColumnDefinitionHybridConstraintExtensions.GetEffectiveColumnConstraints(column) & SqlConstraintType.PrimaryKey) != 0)
            .Select(column => column.ColumnName.GetName(NameFormat.Fullname))
            .ToList();
    }

    private static IReadOnlyList<HybridForeignKeyFact> CollectForeignKeys(
        SqlTableElementList elements,
        IdentifierNameComparer comparer)
    {
        var foreignKeys = new List<HybridForeignKeyFact>();
        var seenKeys = new HashSet<string>(StringComparer.Ordinal);

        foreach (var (constraintType, columns) in SqlTableElementListHybridConstraintExtensions.GetEffectiveTableConstraintsByColumn(elements))
        {
            if (constraintType == SqlConstraintType.ForeignKey)
            {
                var columnList = columns.ToList();
                // Empty column lists are dropped here, which matters because the analyzer throws
                // on a foreign key with no columns.
                if (columnList.Count != 0 && seenKeys.Add(BuildOrderedKey(columnList, comparer)))
                {
                    foreignKeys.Add(new HybridForeignKeyFact(columnList, null));
                }
            }
        }

        foreach (var column in elements.TableElements.OfType<SqlColumnDefinition>())
        {
            // A column-level foreign key becomes a one-column fact. It is skipped when a
            // table-level constraint already covered exactly that single column, so FOREIGN KEY
            // (x) plus a column-level reference on x yields one fact.
            if ((SqlColumnDefinitionHybridConstraintExtensions.GetEffectiveColumnConstraints(column) & SqlConstraintType.ForeignKey) != 0)
            {
                var columnName = column.ColumnName.GetName(NameFormat.Fullname);
                var key = BuildOrderedKey(new[] { columnName }, comparer);
                if (seenKeys.Add(key))
                {
                    foreignKeys.Add(new HybridForeignKeyFact(new[] { columnName }, null));
                }
            }
        }

        return foreignKeys;
    }

    /// <summary>
    /// Uses the same key shape as the analyzer: canonical names joined in order, so (a, b) and (b,
    /// a) stay distinct.
    /// </summary>
    private static string BuildOrderedKey(IReadOnlyList<string> columns, IdentifierNameComparer comparer)
        => string.Join('\u001F', columns.Select(comparer.Canonicalize));
}
