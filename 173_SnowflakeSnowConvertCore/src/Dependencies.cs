namespace Snowflake.SnowConvert.Core;

/// <summary>
/// Pinned dependency versions and counts for the Data Preflight packages.
/// </summary>
public static class Dependencies
{
    /// <summary>Version of the data orchestrator package.</summary>
    public const string DataOrchestratorVersion = "1.50.0";

    /// <summary>Version of the data exchange agent package.</summary>
    public const string DataExchangeAgentVersion = "1.50.0";

    /// <summary>
    /// Version of the data validation package, a transitive dependency of the
    /// orchestrator.
    /// </summary>
    public const string DataValidationTransitiveVersion = "1.50.0";

    /// <summary>
    /// Migration count of the orchestrator.
    /// </summary>
    public const int DataOrchestratorMigrations = 93;

    /// <summary>
    /// Iceberg-specific migration count of the orchestrator.
    /// </summary>
    public const int DataOrchestratorIcebergMigrations = 38;
}
