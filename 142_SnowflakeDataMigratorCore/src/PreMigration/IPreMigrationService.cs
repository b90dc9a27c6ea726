namespace Snowflake.DataMigrator.Core.PreMigration;

/// <summary>
/// Runs the registered pre-migration checks.
/// </summary>
public interface IPreMigrationService
{
    /// <summary>
    /// True when every check passed.
    /// </summary>
    Task<bool> RunHandlersAsync();
}
