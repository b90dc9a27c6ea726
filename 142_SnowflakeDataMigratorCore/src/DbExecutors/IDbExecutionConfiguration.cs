namespace Snowflake.DataMigrator.Core.DbExecutors;

/// <summary>
/// Execution settings shared by a connector and its executor.
/// </summary>
public interface IDbExecutionConfiguration
{
    /// <summary>
    /// Timeout in seconds applied when a call passes no timeout of its own.
    /// </summary>
    int DefaultCommandTimeoutSeconds { get; }

    /// <summary>
    /// When true, Snowflake sessions accept several statements per request (MULTI_STATEMENT_COUNT = 0).
    /// </summary>
    bool EnableMultiStatementCount { get; }
}
