namespace Snowflake.DataMigrator.Core.PreMigration;

/// <summary>
/// State of one pre-migration check.
/// </summary>
public enum PreMigrationHandlerStatus
{
    NotStarted,
    Successful,
    Failed
}
