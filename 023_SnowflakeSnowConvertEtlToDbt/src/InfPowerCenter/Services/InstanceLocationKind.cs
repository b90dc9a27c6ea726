namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Kind of mapping instance whose location (database / table) can be overridden.
/// </summary>
public enum InstanceLocationKind
{
    /// <summary>
    /// Target overrides are session-specific. Source and lookup connection overrides can be read
    /// across sessions.
    /// </summary>
    Source,
    Lookup,
    Target,
}
