/*
 * Holds an unpivot into one value column and one key column, with pass-through and pivot columns.
 * HasValidConfiguration starts true, while the two column collections have no initializer and stay
 * null until assigned.
 */
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

public class UnpivotWithSingleTargetColumn : Transformation
{
    public string TargetValueColumnName { get; internal set; } = string.Empty;

    public string KeyValueColumnName { get; internal set; } = string.Empty;

    public IReadOnlyCollection<Column> PassthroughColumns { get; internal set; }

    public IReadOnlyCollection<(Column Column, string SourceField)> PivotColumns { get; set; }

    public bool HasValidConfiguration { get; internal set; } = true;
}
