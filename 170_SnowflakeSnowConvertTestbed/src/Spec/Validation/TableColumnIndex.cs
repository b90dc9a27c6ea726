using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Validation;

/// <summary>
/// A lookup over states is first-element-wins; a duplicate state name would shadow a later
/// one. Mining never emits two states with one name, so this is a defensive no-op outside a
/// hand-built test input.
/// </summary>
internal static class TableColumnIndex
{
    /// <summary>
    /// Both returned dictionaries compare names with OrdinalIgnoreCase, so lookups must not depend
    /// on case. A table appears in Columns only when it also appears in Tables.
    /// </summary>
    internal static (
        Dictionary<string, TestbedTableState> Tables,
        Dictionary<string, Dictionary<string, ColumnState>> Columns) Build(
        IReadOnlyList<TestbedTableState> tables)
    {
        var tableIndex = new Dictionary<string, TestbedTableState>(
            StringComparer.OrdinalIgnoreCase);
        var columnIndex = new Dictionary<string, Dictionary<string, ColumnState>>(
            StringComparer.OrdinalIgnoreCase);
        foreach (var t in tables)
        {
            // A later state whose name matches an earlier one, ignoring case, is skipped entirely,
            // columns included, so the first state's columns are never merged or replaced.
            if (!tableIndex.TryAdd(t.Object, t))
            {
                continue;
            }

            var cols = new Dictionary<string, ColumnState>(StringComparer.OrdinalIgnoreCase);
            foreach (var c in t.Columns)
            {
                // Duplicate column names within one table keep the first column; later ones are
                // dropped without error.
                cols.TryAdd(c.Name, c);
            }
            columnIndex[t.Object] = cols;
        }

        return (tableIndex, columnIndex);
    }
}
