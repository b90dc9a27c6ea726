/*
 * Finds the first column whose name matches ignoring case; a null sequence or no match gives null.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Models.Columns;

public static class ColumnExtensions
{
    public static Column FindByName(this IEnumerable<Column> columns, string name) =>
        columns?.FirstOrDefault(column => string.Equals(column.Name, name, StringComparison.OrdinalIgnoreCase));
}
