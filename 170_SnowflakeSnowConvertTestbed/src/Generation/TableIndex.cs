using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Name-indexes a harvested snapshot's TABLE states for cross-table lookups (foreign-key parents,
/// value pools). Non-table rows are ignored up front: a view shares its name with a table in
/// some source systems, so pooling them in would mix headers and demand into the lookups.
/// </summary>
internal static class TableIndex
{
    internal static Dictionary<string, TestbedTableState> ByName(IEnumerable<TestbedTableState> tables)
        => tables.Where(table => string.Equals(table.ObjectType, "TABLE", StringComparison.OrdinalIgnoreCase))
                 .GroupBy(table => table.Object, StringComparer.OrdinalIgnoreCase)
                 .OrderBy(group => group.Key, StringComparer.Ordinal)
                 .ToDictionary(
                     group => group.Key,
                     group => group.First(),
                     StringComparer.OrdinalIgnoreCase);
}
