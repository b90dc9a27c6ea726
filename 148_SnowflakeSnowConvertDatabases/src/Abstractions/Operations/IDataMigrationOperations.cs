namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Data migration operations of a source database. They run through the operations context
/// (connection string and cancellation) alone; the migration itself is done by the data migrator.
/// </summary>
public interface IDataMigrationOperations : IOperationsContext
{
}
