namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>One row-scoped join's slice of the table: rows [FirstRow, FirstRow + Rows).</summary>
internal readonly record struct RowScopedJoinGroup(RowScopedJoinBinding Join, int FirstRow, int Rows);
