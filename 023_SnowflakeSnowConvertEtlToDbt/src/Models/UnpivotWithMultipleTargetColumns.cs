/*
 * Holds an unpivot that maps each pivot key to a list of source-field and column pairs, along with
 * pass-through columns, destination column names and the key column name. Only code inside the
 * assembly can set these, and HasValidConfiguration starts true.
 */
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

public class UnpivotWithMultipleTargetColumns : Transformation
{
    public IReadOnlyCollection<Column> PassthroughColumns { get; internal set; } = [];

    public IReadOnlyDictionary<string, IReadOnlyList<(string SourceField, Column Column)>> PivotKeyToColumns { get; internal set; } = new Dictionary<string, IReadOnlyList<(string SourceField, Column Column)>>();

    public IReadOnlyList<string> DestinationColumnNames { get; internal set; } = [];

    public string KeyValueColumnName { get; internal set; } = string.Empty;

    public bool HasValidConfiguration { get; internal set; } = true;
}
