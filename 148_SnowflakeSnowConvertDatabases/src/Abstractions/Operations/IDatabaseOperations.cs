namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Base interface for database operations connections.
/// </summary>
public interface IDatabaseOperations : IOperationsContext
{
    /// <summary>
    /// Tests the database connection by executing a lightweight connectivity query.
    /// </summary>
    /// <returns>
    /// Success with the database name if the connection succeeds;
    /// Error with a message if the connection fails.
    /// </returns>
    Task<global::Snowflake.SnowConvertDesktop.Common.Utils.MaybeError<string>> TestConnectionAsync(
        CancellationToken ct = default);

    /// <summary>
    /// The database type this instance is connected to (e.g. Snowflake, SQL Server).
    /// Used to dispatch dialect-specific control-plane logic without reflection.
    /// </summary>
    DbType DatabaseType { get; }
}
