namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>A value pinned at a column and row, with the branch credit it earned.</summary>
internal readonly record struct BoundaryPin(
    int ColumnIndex,
    int Row,
    object Value,
    BranchCredit Credit);
