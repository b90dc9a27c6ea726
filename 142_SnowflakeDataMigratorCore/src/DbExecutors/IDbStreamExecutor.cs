namespace Snowflake.DataMigrator.Core.DbExecutors;

/// <summary>
/// An executor that can also yield rows one at a time instead of reading them all into memory.
/// </summary>
public interface IDbStreamExecutor : IDbExecutor
{
    IAsyncEnumerable<Dictionary<string, object>> ExecuteQueryStream(string query, Dictionary<string, object>? parameters = null, CancellationToken cancellationToken = default);

    IAsyncEnumerable<Dictionary<string, object>> ExecuteQueryStream(string query, Dictionary<string, object>? parameters, int? timeoutSeconds, CancellationToken cancellationToken = default);
}
