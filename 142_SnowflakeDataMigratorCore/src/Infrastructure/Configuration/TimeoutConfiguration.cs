namespace Snowflake.DataMigrator.Core.Infrastructure.Configuration;

/// <summary>
/// Configuration for database operation timeouts with intelligent defaults based on operation type.
/// </summary>
public class TimeoutConfiguration
{
    /// <summary>
    /// Default timeout for SQL Server operations in seconds.
    /// </summary>
    public int DefaultSqlServerTimeoutSeconds { get; init; } = 60;

    /// <summary>
    /// Default timeout for Redshift operations (UNLOAD, COUNT, COPY) in seconds.
    /// </summary>
    public int DefaultRedshiftTimeoutSeconds { get; init; } = 60;

    /// <summary>
    /// Default timeout for Snowflake operations (table creation, PUT, COPY INTO) in seconds.
    /// </summary>
    public int DefaultSnowflakeTimeoutSeconds { get; init; } = 1800;

    /// <summary>
    /// Base timeout for SQL Server extraction operations (Extract, Count) in seconds.
    /// Used for initial row loading before streaming phase.
    /// </summary>
    public int SqlServerExtractionBaseTimeoutSeconds { get; init; } = 60;

    /// <summary>
    /// Timeout for SQL Server streaming operations (UploadToStageAsync) in seconds.
    /// Default 10 minutes provides reasonable protection against hung connections.
    /// </summary>
    public int SqlServerStreamingTimeoutSeconds { get; init; } = 600;

    /// <summary>
    /// Default timeout for Redshift UNLOAD commands in seconds.
    /// </summary>
    public int RedshiftUnloadTimeoutSeconds { get; init; } = 1800;

    /// <summary>
    /// Timeouts for table analysis and validation, 10 minutes each by default.
    /// </summary>
    public int TableAnalysisTimeoutSeconds { get; init; } = 600;

    public int TableValidationTimeoutSeconds { get; init; } = 600;

    /// <summary>
    /// Calculates retry timeout for SQL Server extraction using exponential backoff.
    /// </summary>
    /// <param name="attempt">The retry attempt number (1-based).</param>
    /// <returns>Calculated timeout in seconds.</returns>
    public int CalculateSqlServerRetryTimeout(int attempt)
    {
        // Timeout triples per attempt: with the 60 s base, attempts 1, 2 and 3 give 60, 180 and
        // 540 s. Attempt 0 or lower gives Pow below 1, truncated to 0.
        return SqlServerExtractionBaseTimeoutSeconds * (int)Math.Pow(3, attempt - 1);
    }
}
