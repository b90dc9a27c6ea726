/*
 * Per-table migration progress row with partition counts per phase and one sample error and
 * warning message. Unlike TablePartitionProgress, only the name and the preprocessed flag are
 * required, and unset counts stay zero.
 */
namespace Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;

public class TableProgressWithExampleErrorRow
{
    public required string TableName { get; init; }
    public required bool HasBeenPreprocessed { get; init; }
    public int TotalPartitions { get; init; }
    public int PartitionsInExtractionPhase { get; init; }
    public int PartitionsInLoadingPhase { get; init; }
    public int LoadedPartitions { get; init; }
    public int FailedPartitions { get; init; }
    public string? ExampleErrorMessage { get; init; }
    public string? ExampleWarningMessage { get; init; }
}
