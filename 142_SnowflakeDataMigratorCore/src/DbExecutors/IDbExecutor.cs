using System.Data.Common;

namespace Snowflake.DataMigrator.Core.DbExecutors;

/// <summary>
/// Runs SQL against one database. Parameters are bound by each implementation in its provider's
/// syntax; a null timeout uses the executor's configured default.
/// </summary>
public interface IDbExecutor
{
    Task<int> ExecuteNonQueryAsync(string query, Dictionary<string, object>? parameters = null);

    Task<int> ExecuteNonQueryAsync(string query, Dictionary<string, object>? parameters, int? timeoutSeconds);

    Task<T> ExecuteScalarAsync<T>(string query, Dictionary<string, object>? parameters = null);

    Task<T> ExecuteScalarAsync<T>(string query, Dictionary<string, object>? parameters, int? timeoutSeconds);

    /// <summary>
    /// Reads every row into memory; each row maps column name to value, with DBNull turned into null.
    /// </summary>
    Task<List<Dictionary<string, object>>> ExecuteQueryAsync(string query, Dictionary<string, object>? parameters = null);

    Task<List<Dictionary<string, object>>> ExecuteQueryAsync(string query, Dictionary<string, object>? parameters, int? timeoutSeconds);

    /// <summary>
    /// Same result as <see cref="ExecuteQueryAsync(string, Dictionary{string, object}?)"/>; the
    /// reader is opened synchronously (needed by commands such as PUT).
    /// </summary>
    Task<List<Dictionary<string, object>>> ExecuteQuery(string query, Dictionary<string, object>? parameters = null);

    Task<List<Dictionary<string, object>>> ExecuteQuery(string query, Dictionary<string, object>? parameters, int? timeoutSeconds);

    /// <summary>
    /// Hands a prepared command for <paramref name="query"/> to <paramref name="commandAction"/>.
    /// </summary>
    Task ExecuteWithCommandAsync(string query, Func<DbCommand, Task> commandAction);
}
