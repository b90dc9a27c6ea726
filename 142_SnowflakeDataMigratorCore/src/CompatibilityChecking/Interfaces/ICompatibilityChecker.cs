using Snowflake.DataMigrator.Core.Infrastructure;

namespace Snowflake.DataMigrator.Core.CompatibilityChecking.Interfaces;

/// <summary>
/// Decides whether a source table can be loaded into Snowflake.
/// </summary>
public interface ICompatibilityChecker
{
    Task<bool> CheckTable(TableMetadata table);
}
