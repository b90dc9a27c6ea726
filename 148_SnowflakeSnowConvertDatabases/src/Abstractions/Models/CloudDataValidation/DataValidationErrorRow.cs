/*
 * Init-only row describing a validation problem for a table, optionally tied to a partition range
 * and task. It keeps the last error and last warning separately, and only TableName is required.
 */
namespace Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;

public class DataValidationErrorRow
{
    public required string TableName { get; init; }
    public int? PartitionNumber { get; init; }
    public string? PartitionMinValue { get; init; }
    public string? PartitionMaxValue { get; init; }
    public string? TaskName { get; init; }
    public DateTime? TaskStartTime { get; init; }
    public DateTime? TaskEndTime { get; init; }
    public string? LastErrorMessage { get; init; }
    public string? LastWarningMessage { get; init; }
}
