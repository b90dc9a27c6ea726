namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Base contract shared by every operations handler. InitializeContext must run before other calls.
/// GetConnectionString returns null until then. The stored connection string and token are reused
/// to open sibling contexts, for example on another database, so those contexts cancel together
/// with this one.
/// </summary>
public interface IOperationsContext
{ 
    /// <summary>
    /// Initializes the context with a database connection string.
    /// Called automatically by the operations system to configure database connectivity.
    /// Implementations should create and manage appropriate database connections.
    /// </summary>
    /// <param name="connectionString">Database connection string for the target database</param>
    /// <param name="cancellationToken">Token to cancel the initialization operation</param>
    void InitializeContext(string connectionString, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets the original connection string used to initialize this context.
    /// Used internally to create new contexts with different databases (e.g., master for container creation).
    /// </summary>
    /// <returns>Connection string or null if not initialized</returns>
    string GetConnectionString();

    /// <summary>
    /// Gets the cancellation token that was used when initializing this context.
    /// Used internally to ensure proper cancellation when creating new contexts.
    /// </summary>
    /// <returns>Cancellation token used for context initialization</returns>
    CancellationToken GetCancellationToken();
}
