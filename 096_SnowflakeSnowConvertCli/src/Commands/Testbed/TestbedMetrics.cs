namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

/// <summary>
/// Compact figures of a <c>testbed validate</c> run.
/// </summary>
internal sealed record ValidateMetrics(
    bool Ready,
    int Total,
    int Blocking,
    int Advisory,
    int EnrichmentFixable,
    int Structural,
    int FkGaps,
    int TypeConflicts,
    int UnsatisfiedConstraints,
    int Overlaps,
    bool FkGapCheckSuppressed);

/// <summary>
/// Count of unsolved items.
/// </summary>
internal sealed record UnsolvedMetrics(int Unsolved);

/// <summary>
/// Count of objects and their branches.
/// </summary>
internal sealed record BranchMetrics(int Objects, int Branches);
