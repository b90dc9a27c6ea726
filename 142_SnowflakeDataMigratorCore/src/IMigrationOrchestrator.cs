using Snowflake.DataMigrator.Core.Infrastructure;

namespace Snowflake.DataMigrator.Core;

/// <summary>
/// Runs a whole data migration: the pre-migration checks, then the migration itself.
/// </summary>
public interface IMigrationOrchestrator
{
    Task ExecuteAsync(MigrationSettings settings);
}
