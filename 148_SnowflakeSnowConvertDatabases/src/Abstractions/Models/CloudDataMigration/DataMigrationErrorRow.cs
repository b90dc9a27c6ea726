/*
 * Init-only row describing a migration error for a table, optionally narrowed to a partition range
 * and task. Only TableName is required; every other field may be null.
 */
namespace Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;

public class DataMigrationErrorRow
{
    public required string TableName { get; init; }
    public int? PartitionNumber { get; init; }
    public string? PartitionMinValue { get; init; }
    public string? PartitionMaxValue { get; init; }
    public long? PartitionRows { get; init; }
    public string? TaskName { get; init; }
    public DateTime? TaskStartTime { get; init; }
    public DateTime? TaskEndTime { get; init; }
    public string? LastErrorMessage { get; init; }
}
