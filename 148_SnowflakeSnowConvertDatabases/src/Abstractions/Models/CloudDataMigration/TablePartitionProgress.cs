/*
 * Per-table partition counts across the migration phases, with the pending count derived from the
 * other counts.
 */
namespace Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;

public class TablePartitionProgress
{
    public required string TableName { get; init; }
    public required bool HasBeenPreprocessed { get; init; }
    public required int TotalPartitions { get; init; }
    public required int PartitionsInExtractionPhase { get; init; }
    public required int PartitionsInLoadingPhase { get; init; }
    public required int LoadedPartitions { get; init; }
    public required int FailedPartitions { get; init; }

    /// <summary>
    /// Computed as the remainder. For example, 10 total minus 2 extracting, 1 loading, 5 loaded and
    /// 1 failed leaves 1 pending. The result is negative if the phase counts add up to more than
    /// the total.
    /// </summary>
    public int PendingPartitions => TotalPartitions - PartitionsInExtractionPhase
        - PartitionsInLoadingPhase - LoadedPartitions - FailedPartitions;
}
