namespace Snowflake.SnowConvert.Cli.Services.FeatureFlags;

/// <summary>
/// Registry of CLI feature flags.
/// The entitlement name is the enum value name, for example <see cref="OfflineMode"/> ->
/// <c>OfflineMode</c> and <see cref="AiAgent"/> -> <c>AiAgent</c>.
/// </summary>
public enum CliFeatureFlag
{
    /// <summary>
    /// Enables estimation report based code units selection for <c>project convert</c>.
    /// </summary>
    EstimationReport,
    /// <summary>
    /// The entitlement name is the member name itself, so renaming a member breaks its entitlement
    /// lookup.
    /// </summary>
    OfflineMode,
    AiAgent,
    AiMigrator,
    AiMigratorAdditionalOptions,
    MigrationProjectContext,
    Etl,
    Seldavex,
    /// <summary>
    /// A different flag from EstimationReport; the two names differ only by the trailing s.
    /// </summary>
    EstimationReports,
    CloudDataMigration
}
