namespace Snowflake.DataMigrator.Core.Migrators;

/// <summary>
/// Moves the configured tables of one source platform into Snowflake.
/// </summary>
public interface ISourceMigrator
{
    Task MigrateAsync(CancellationToken cancellationToken = default);
}
