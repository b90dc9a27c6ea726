using Snowflake.SnowConvert.Databases.Abstractions.Operations;

namespace Snowflake.SnowConvert.Databases.Core.Operations;

/// <summary>
/// Base implementation of an operations context that manages database connection information.
/// This class provides a foundation for database operations by encapsulating connection string and
/// cancellation token management, allowing derived operations contexts to focus on specific database operations
/// while inheriting common connection handling functionality.
/// </summary>
public abstract class OperationsContext : IOperationsContext
{
    /// <summary>
    /// Stays empty until InitializeContext is called, so operations run before that get an empty
    /// connection string.
    /// </summary>
    private string connectionString = string.Empty;

    /// <summary>
    /// Defaults to CancellationToken.None until InitializeContext supplies one.
    /// </summary>
    private CancellationToken cancellationToken;
    /// <summary>
    /// Initializes the operations context with database connection information.
    /// </summary>
    /// <param name="connectionStr">The database connection string</param>
    /// <param name="cancellationTkn">Optional cancellation token for connection operations</param>
    public virtual void InitializeContext(string connectionStr, CancellationToken cancellationTkn = default)
    {
        // Calling this again replaces both values; nothing guards against re-initialization.
        connectionString = connectionStr;
        cancellationToken = cancellationTkn;
    }

    /// <summary>
    /// Gets the current database connection string.
    /// </summary>
    /// <returns>The connection string for database operations</returns>
    public string GetConnectionString() => connectionString;

    /// <summary>
    /// Gets the cancellation token for database operations.
    /// </summary>
    /// <returns>The cancellation token for operations that support cancellation</returns>
    public CancellationToken GetCancellationToken() => cancellationToken;
}
