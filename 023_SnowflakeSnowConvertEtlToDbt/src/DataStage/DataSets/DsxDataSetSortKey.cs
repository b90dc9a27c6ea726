namespace Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;

/// <summary>
/// One persisted dedup key of a DataSet write pin — the column plus its
/// persisted sort options.
/// </summary>
/// <param name="ColumnName">The key column's persisted name.</param>
/// <param name="IsDescending">The key's persisted direction; ascending when false.</param>
/// <param name="NullsFirst">True when the persisted <c>-nulls</c> order is <c>first</c>.</param>
/// <param name="IsCaseless">The persisted <c>-ci</c> flag.</param>
public record DsxDataSetSortKey(
    string ColumnName,
    bool IsDescending,
    bool NullsFirst,
    bool IsCaseless);
