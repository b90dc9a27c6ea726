using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Prerequisites;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Models;

/// <summary>
/// What a doctor run checks: the partition keys to probe on the source, with the source
/// connection, and the source prerequisites of the workflow.
/// </summary>
public sealed record DoctorOptions
{
    public IReadOnlyList<DoctorPartitionProbe> PartitionProbes { get; init; } = [];

    /// <summary>The source connection; without it the source checks are reported as not run.</summary>
    public DbCredentials? SourceCredentials { get; init; }

    /// <summary>The worker runs in SPCS, so the checks of this machine's worker do not apply.</summary>
    public bool WorkerRunsInSpcs { get; init; }

    public SourcePrerequisiteContext? SourcePrerequisites { get; init; }
}

/// <summary>
/// One partition key to probe on a source table.
/// </summary>
public sealed record DoctorPartitionProbe
{
    public required string PartitionKey { get; init; }

    /// <summary>The table as configured (for example "db.schema.table").</summary>
    public required string SourceTable { get; init; }

    public string? SourceDatabase { get; init; }

    public string? SourceSchema { get; init; }

    public string? SourceName { get; init; }

    /// <summary>The key was suggested by the doctor rather than configured.</summary>
    public bool IsSuggested { get; init; }

    /// <summary>The configuration partitions this table by date, so the key must hold dates.</summary>
    public bool RequiresDateBearingType { get; init; }

    /// <summary>
    /// The prune column and the partition-filter requirement below were already read from the
    /// source catalogue.
    /// </summary>
    public bool PruneColumnResolved { get; init; }

    public string? PruneColumn { get; init; }

    public bool RequiresPartitionFilter { get; init; }

    public string? DistributionColumn { get; init; }
}
