using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Folds mined ETL key usage into table state before generation.
///
/// Usages are read off each procedure's analysis. A single-column usage that names exactly one table
/// and a column that table declares marks that column <c>EtlKeyed</c>; every other usage is declined.
/// </summary>
internal static class EtlKeyUsageResolver
{
    public static IReadOnlyList<TestbedTableState> Apply(IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> procedures, ICollection<string> diagnostics)
    {
        var marked = new Dictionary<int, HashSet<ColumnState>>();
        var attribution = new EtlColumnAttribution(tables);
        foreach (var usage in procedures.SelectMany(procedure => procedure.KeyUsages ?? Array.Empty<KeyUsageState>()))
        {
            if (Resolve(usage, attribution, diagnostics) is { } tableIndex)
            {
                if (!marked.TryGetValue(tableIndex, out var columns))
                {
                    columns = new HashSet<ColumnState>(ReferenceEqualityComparer.Instance);
                    marked[tableIndex] = columns;
                }

                // Resolve has already confirmed exactly one declared column, so indexing the first
                // entry is safe here.
                columns.Add(attribution.AttributedColumn(tableIndex, usage.Columns[0]));
            }
        }

        if (marked.Count == 0)
        {
            return tables;
        }

        // Unmarked tables and columns are kept by reference; only marked columns are copied with
        // EtlKeyed set.
        return [.. tables.Select((table, index) =>
            !marked.TryGetValue(index, out var columns)
                ? table
                : table with { Columns = [.. table.Columns.Select(c => columns.Contains(c) ? c with { EtlKeyed = true } : c)] })];
    }

    /// <summary>
    /// The distinct claim binds one table, and only a single column of it.
    ///
    /// A usage naming <i>more than one</i> table ties, and no picking rule breaks it, so it is declined.
    /// A usage naming a column the table does not declare is declined, and so is a composite key: its
    /// tuple, not each member, addresses one row. Each decline is reported as a diagnostic.
    /// </summary>
    private static int? Resolve(KeyUsageState usage, EtlColumnAttribution attribution, ICollection<string> diagnostics)
    {
        // A usage naming no table or no columns is dropped without a diagnostic.
        if (usage.Table.Length == 0 || usage.Columns.Count == 0)
        {
            return null;
        }

        var tables = attribution.Tables;
        var tied = attribution.TablesNamed(usage.Table);
        if (tied.Count > 1)
        {
            diagnostics.Add($"ETL key usage on '{usage.Table}' ({string.Join(", ", usage.Columns)}) matches more than one table " +
                            $"({string.Join(", ", tied.Select(index => tables[index].Object))}); no column was marked distinct.");
            return null;
        }

        // A table name that matches no mined table is also dropped silently; only ties are
        // reported.
        if (tied is not [var tableIndex])
        {
            return null;
        }

        // Every named column is checked before the composite test, so a composite key with an
        // undeclared member is reported as undeclared.
        var undeclared = usage.Columns.Where(name => attribution.DeclaredColumn(tableIndex, name) is null).ToArray();
        if (undeclared.Length > 0)
        {
            diagnostics.Add($"ETL key usage on '{tables[tableIndex].Object}' names column(s) the table does not declare " +
                            $"({string.Join(", ", undeclared)}); no column was marked distinct.");
            return null;
        }

        if (usage.Columns.Count > 1)
        {
            diagnostics.Add($"ETL key usage on '{tables[tableIndex].Object}' is a composite key ({string.Join(", ", usage.Columns)}); " +
                            "its tuple, not each member, addresses one row, so no column was marked distinct.");
            return null;
        }

        return tableIndex;
    }
}
