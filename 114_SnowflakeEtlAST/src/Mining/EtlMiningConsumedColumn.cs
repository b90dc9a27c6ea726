namespace Snowflake.Etl.AST.Mining;

/// <summary>
/// One output column consumed by a downstream component.
/// </summary>
/// <param name="FeedKey">The producing component's key.</param>
/// <param name="Name">The output column name.</param>
/// <param name="TargetColumn">The bound target column, or <c>null</c>.</param>
public sealed record EtlMiningConsumedColumn(string FeedKey, string Name, string? TargetColumn = null);
