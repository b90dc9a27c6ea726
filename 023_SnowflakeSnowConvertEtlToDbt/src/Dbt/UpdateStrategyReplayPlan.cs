namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Semantic replay plan for one Informatica update-strategy transform. The variant
/// determines which columns participate in each operation; post-hook rendering then
/// emits the dialect-specific <c>INSERT</c>, <c>DELETE</c>, or <c>MERGE</c> SQL.
/// </summary>
public sealed record UpdateStrategyReplayPlan(
    UpdateStrategyReplayKind Kind,
    IReadOnlyList<string> KeyColumns,
    IReadOnlyList<string> InsertColumns,
    IReadOnlyList<string> UpdateColumns,
    string? ScratchSql = null)
{
    /// <summary>
    /// Control column values seen in the rendered SQL: 0 drives insert, 1 update and 2 delete.
    /// </summary>
    public const string ControlColumnName = "etl_dml_operation__";
}
