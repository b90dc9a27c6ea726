namespace Snowflake.DataMigrator.Core.PreMigration;

/// <summary>
/// One check run before the migration starts. RunAsync reports its outcome through Status and
/// Error instead of throwing.
/// </summary>
public interface IPreMigrationHandler
{
    string Name { get; }

    string? Error { get; }

    PreMigrationHandlerStatus Status { get; }

    Task RunAsync();
}
