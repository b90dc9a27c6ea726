/*
 * Small immutable records that carry session location data: a connection-override flag with
 * display text, a resolved schema and table, seeds with their connection info, and per-instance
 * target table and schema overrides.
 */
namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

public readonly record struct SessionConnectionOverride(bool HasOverride, string? Display)
{
    /// <summary>
    /// Shared value that means no override and no display text.
    /// </summary>
    public static SessionConnectionOverride None { get; } = new(false, null);
}

public sealed record SessionLocationResolution(string? Schema, string? Table,
    SessionConnectionOverride Connection);

public sealed record SessionLocationSeedResult(
    IReadOnlyList<SessionLocationSeed> Seeds,
    SessionConnectionOverrideInfo ConnectionInfo);

/// <summary>
/// Per-instance target override (table + schema).
/// </summary>
public sealed record TargetTableOverride(string? Table, string? Schema);
