using Snowflake.SnowConvert.Databases.Abstractions.Operations;

namespace Snowflake.SnowConvert.Cli.Commands.Data;

/// <summary>
/// What <see cref="SpcsUpgradeGate.CheckAndUpgradeAsync"/> decided, the status it read, and the
/// upgrade's result when one was run.
/// </summary>
internal sealed record SpcsUpgradeOutcome(
    SpcsUpgradeGate.Decision Decision,
    SpcsServiceStatus Status,
    SpcsUpgradeResult? Upgrade)
{
    internal bool WasUpgraded => Upgrade is { WasUpgraded: true };

    /// <summary>
    /// Mirrors the gate's own test, so a hidden spec or failed read never reports an update as
    /// available.
    /// </summary>
    internal bool UpdateAvailable => Status.Ok && Status.IsOutOfDate;

    internal bool UpgradeSkipped => Decision == SpcsUpgradeGate.Decision.Skip;

    internal string? DeployedVersion => Status.DeployedVersion;

    internal string? TargetVersion => Status.TargetVersion;

    /// <summary>
    /// Prefers the version the upgrade reports, then the deployed one, then the target, so it is
    /// null only when all three are.
    /// </summary>
    internal string? CurrentVersion => Upgrade?.CurrentVersion ?? Status.DeployedVersion ?? Status.TargetVersion;
}
