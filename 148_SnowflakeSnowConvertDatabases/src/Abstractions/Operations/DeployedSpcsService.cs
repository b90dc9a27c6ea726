namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Describes a single deployed SPCS service.
/// </summary>
public sealed record DeployedSpcsService(
    string ServiceName,
    string Status,
    string DeployedVersion,
    string TargetVersion,
    bool IsOutOfDate,
    string DeployedAffinity,
    string ComputePool);
