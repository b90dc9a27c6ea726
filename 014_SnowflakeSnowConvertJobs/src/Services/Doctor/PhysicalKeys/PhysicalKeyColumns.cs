namespace Snowflake.SnowConvert.Jobs.Services.Doctor.PhysicalKeys;

/// <summary>
/// At most one prune column and one distribution/clustering column for a source table.
/// </summary>
public sealed record PhysicalKeyColumns(
    string? PruneColumn,
    string? DistributionColumn,
    bool RequiresPartitionFilter = false);
