/*
 * Output of partitioning: the partitions and a list of dependency counts between pairs of
 * partitions.
 */
namespace Snowflake.SnowConvert.Assessment.Services.Waves;

using System.Collections.Generic;

internal sealed record WavePartitionerResult(
    IReadOnlyList<WavePartitionMetadata> Partitions,
    IReadOnlyList<PartitionDependencyMatrixEntryData> Matrix);

/// <summary>
/// One matrix cell, holding a dependency Count for a pair of partition numbers.
/// </summary>
internal sealed record PartitionDependencyMatrixEntryData(
    int SourcePartition,
    int TargetPartition,
    int Count);
