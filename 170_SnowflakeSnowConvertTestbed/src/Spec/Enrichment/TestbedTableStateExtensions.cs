using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

/// <summary>
/// Shared queries over a testbed table's state, and the mutations the enrichment
/// steps need when they narrow a column.
/// </summary>
internal static class TestbedTableStateExtensions
{
    /// <summary>
    /// The index of the foreign key declared on a column, or -1 when the column
    /// carries none.
    /// </summary>
    internal static int FindForeignKeyIndex(this TestbedTableState table, string columnName)
    {
        for (var i = 0; i < table.ForeignKeys.Count; i++)
        {
            // Column names are matched without regard to case, the same way as the primary key and
            // unique checks in this class.
            if (string.Equals(table.ForeignKeys[i].Column, columnName, StringComparison.OrdinalIgnoreCase))
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// The columns this table guarantees as a reference target: its primary key
    /// components and its unique columns, by name.
    /// </summary>
    internal static HashSet<string> ReferenceableKeyColumns(this TestbedTableState table)
    {
        var keys = new HashSet<string>(table.PrimaryKey, StringComparer.OrdinalIgnoreCase);
        // Inferred unique columns count as reference targets alongside declared ones.
        keys.UnionWith(table.Columns.Where(c => c.Unique || c.InferredUnique).Select(c => c.Name));
        return keys;
    }

    /// <summary>
    /// Whether the column is protected from narrowing, and the reason when it is — the
    /// columns whose shape generation depends on.
    /// </summary>
    internal static bool IsGenerationProtected(this TestbedTableState table, ColumnState column, out string? why)
    {
        // The checks run in order, so a column that is both key and unique reports the first
        // reason: primary key, then foreign key, then unique.
        if (table.PrimaryKey.Contains(column.Name, StringComparer.OrdinalIgnoreCase))
        {
            why = "part of the primary key";
            return true;
        }

        if (table.IsForeignKeyChildColumn(column.Name))
        {
            why = "a foreign key";
            return true;
        }

        if (column.Unique || column.InferredUnique)
        {
            why = "unique";
            return true;
        }

        why = null;
        return false;
    }

    /// <summary>Returns the table with the column at the index replaced.</summary>
    internal static TestbedTableState WithColumnAt(this TestbedTableState table, int index, ColumnState updated)
    {
        // A copy is changed, so the original table's column list is left untouched.
        var columns = table.Columns.ToList();
        columns[index] = updated;
        return table with { Columns = columns };
    }
}
