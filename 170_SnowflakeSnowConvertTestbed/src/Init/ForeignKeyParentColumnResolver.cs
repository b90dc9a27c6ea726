/*
 * Rewrites each table's foreign keys so that parent column names are bound through
 * DeclaredColumnBinder against the parent table's declared columns. Apply indexes the tables by
 * name once, then returns new table records in which each key's References text is rebuilt and
 * each group's parent columns pass one by one through the same BindColumn lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Spec;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Binds a foreign key's parent columns to the spelling its parent table
/// declares. Parent tables are found case-insensitively. A reference whose
/// parent table is unknown keeps its spelling.
/// </summary>
internal static class ForeignKeyParentColumnResolver
{
    internal static IReadOnlyList<TestbedTableState> Apply(IReadOnlyList<TestbedTableState> tables)
    {
        var tablesByName = new Dictionary<string, TestbedTableState>(StringComparer.OrdinalIgnoreCase);
        foreach (var table in tables)
        {
            // When names differ only in case, the first table keeps the slot and later ones are
            // skipped instead of throwing.
            tablesByName.TryAdd(table.Object, table);
        }

        return
        [
            ..tables.Select(table => table with
            {
                ForeignKeys =
                [
                    ..table.ForeignKeys.Select(foreignKey => foreignKey with
                    {
                        References = BindReference(foreignKey, tablesByName)
                    })
                ],
                ForeignKeyGroups =
                [
                    ..table.ForeignKeyGroups.Select(group => group with
                    {
                        ParentColumns = [..group.ParentColumns.Select(column => BindColumn(group.ParentTable, column, tablesByName))]
                    })
                ]
            })
        ];
    }

    private static string BindReference(ForeignKeyState foreignKey, IReadOnlyDictionary<string, TestbedTableState> tablesByName)
    {
        var parentTable = foreignKey.ParentTable;

        // With no parent table the stored References text stays; otherwise the table part keeps
        // the key's own spelling and only the column is rebound.
        return parentTable.Length == 0
            ? foreignKey.References
            : $"{parentTable}.{BindColumn(parentTable, foreignKey.ReferencedColumn, tablesByName)}";
    }

    private static string BindColumn(string parentTable, string column, IReadOnlyDictionary<string, TestbedTableState> tablesByName)
        => tablesByName.TryGetValue(parentTable, out var parent)
            ? DeclaredColumnBinder.Bind(parent.Columns, column)
            : column;
}
