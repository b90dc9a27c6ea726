namespace Snowflake.SnowConvert.Assessment.Models.ObjectExclusion;

/// <summary>
/// Schema object count
/// </summary>
public sealed record SchemaObjectCount
{
    /// <summary>
    /// Schema name
    /// </summary>
    public required string Schema { get; init; }

    /// <summary>
    /// Objects count
    /// </summary>
    public int ObjectCount { get; init; }
}
