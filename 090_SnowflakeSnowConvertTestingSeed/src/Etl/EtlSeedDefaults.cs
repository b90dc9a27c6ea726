namespace Snowflake.SnowConvert.Testing.Seed.Etl;

/// <summary>
/// Single source of truth for ETL seed timeout defaults.
/// </summary>
internal static class EtlSeedDefaults
{
    /// <summary>
    /// All timeouts are in seconds. For example, 1800 is 30 minutes for a task or dbt run and 3600
    /// is one hour for the source run.
    /// </summary>
    internal const int TaskTimeoutSeconds = 1800;
    internal const int DbtTimeoutSeconds = 1800;
    internal const int SourceTimeoutSeconds = 3600;
    /// <summary>
    /// The poll interval is also in seconds, so a 1800-second timeout allows at most 180 polls.
    /// </summary>
    internal const int PollIntervalSeconds = 10;
}
