using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;

namespace Snowflake.SnowConvert.Databases.Factory;

/// <summary>
/// Factory interface for creating database operations with automatic cloud deployment logic.
/// This is the primary factory for all database operations in CLI applications (Mirror).
/// </summary>
public interface IDatabaseOperationsFactory
{
    /// <summary>
    /// Establishes a connection to a source database of the given type using the provided connection string.
    /// </summary>
    /// <param name="dbType">Type of the source database</param>
    /// <param name="connectionString">Connection string for the source database</param>
    /// <param name="cancellationToken">Cancellation token for the connection operation</param>
    /// <returns>ISourceDatabaseOperations implementation for reading metadata, object definitions and data from the source</returns>
    ISourceDatabaseOperations CreateSourceOperations(
        DbType dbType,
        string connectionString,
        CancellationToken cancellationToken);

    /// <summary>
    /// Establishes a connection to the target Snowflake database using the provided connection string.
    /// </summary>
    /// <param name="connectionString">Connection string for the target Snowflake database</param>
    /// <param name="cancellationToken">Cancellation token for the connection operation</param>
    /// <returns>ITargetDatabaseOperations implementation for deploying converted objects and managing migrations</returns>
    ITargetDatabaseOperations CreateTargetOperations(
        string connectionString,
        CancellationToken cancellationToken);
}
