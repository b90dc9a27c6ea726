/*
 * Each call creates and disposes its own command on the shared connection, so only the connection
 * and its session carry over between calls. The default timeout is fixed at construction, and the
 * non-query, scalar and query calls can each override it. Parameters are bound by position after
 * their keys are sorted. Query results are read in full into a list of row dictionaries keyed by
 * column name.
 */
using System.Data.Common;
using System.Linq;
using Microsoft.Extensions.Logging;

namespace Snowflake.DataMigrator.Core.DbExecutors;

/// <summary>
/// Runs every command on one already-opened ADO.NET connection instead of opening a new
/// connection per call, so objects bound to the session stay visible between commands.
/// Disposing the executor disposes the connection.
/// </summary>
public sealed class SingleConnectionDbExecutor : IDbExecutor, IAsyncDisposable
{
    private DbConnection connection;
    private int timeoutSeconds;

    public SingleConnectionDbExecutor(DbConnection connection, int timeoutSeconds)
    {
        this.connection = connection;
        this.timeoutSeconds = timeoutSeconds;
    }

    public Task<int> ExecuteNonQueryAsync(string sql, Dictionary<string, object>? parameters = null)
        => ExecuteNonQueryAsync(sql, parameters, timeoutOverride: null);

    public async Task<int> ExecuteNonQueryAsync(string sql, Dictionary<string, object>? parameters,
        int? timeoutOverride)
    {
        await using var command = connection.CreateCommand();
        command.CommandText = sql;
        command.CommandTimeout = timeoutOverride ?? timeoutSeconds;
        AddParameters(command, parameters);
        return await command.ExecuteNonQueryAsync();
    }

    public Task<T?> ExecuteScalarAsync<T>(string sql, Dictionary<string, object>? parameters = null)
        => this.ExecuteScalarAsync<T>(sql, parameters, timeoutOverride: null);

    public async Task<T?> ExecuteScalarAsync<T>(string sql, Dictionary<string, object>? parameters,
        int? timeoutOverride)
    {
        await using var command = connection.CreateCommand();
        command.CommandText = sql;
        command.CommandTimeout = timeoutOverride ?? timeoutSeconds;
        AddParameters(command, parameters);
        var queryResult = await command.ExecuteScalarAsync();
        // A database null becomes default(T). Any other value is cast directly, so T must match
        // the boxed type the provider returns: for example, a long result read as int throws
        // InvalidCastException.
        if (queryResult is DBNull)
            return default;
        return (T?)queryResult!;
    }

    public Task<List<Dictionary<string, object?>>> ExecuteQueryAsync(string sql,
        Dictionary<string, object>? parameters = null) => ExecuteQueryAsync(sql, parameters, timeoutOverride: null);

    public async Task<List<Dictionary<string, object?>>> ExecuteQueryAsync(string sql,
        Dictionary<string, object>? parameters, int? timeoutOverride)
    {
        var results = new List<Dictionary<string, object?>>();
        await using var command = connection.CreateCommand();
        command.CommandText = sql;
        command.CommandTimeout = timeoutOverride ?? timeoutSeconds;
        AddParameters(command, parameters);
        await using var reader = await command.ExecuteReaderAsync();
        while (await reader.ReadAsync())
        {
            // Pre-sized to the column count; when two columns share a name, the later value
            // overwrites the earlier one.
            var row = new Dictionary<string, object?>(reader.FieldCount);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
            }

            results.Add(row);
        }

        return results;
    }

    /// <summary>
    /// Despite the name, these overloads are asynchronous and simply forward to ExecuteQueryAsync.
    /// </summary>
    public Task<List<Dictionary<string, object?>>> ExecuteQuery(string sql,
        Dictionary<string, object>? parameters = null) => ExecuteQueryAsync(sql, parameters);

    public Task<List<Dictionary<string, object?>>> ExecuteQuery(string sql,
        Dictionary<string, object>? parameters,
        int? timeoutOverride) => ExecuteQueryAsync(sql, parameters, timeoutOverride);

    /// <summary>
    /// Gives the caller a command with its text and the default timeout set but no parameters. The
    /// command is disposed once the returned task completes, so the action must finish using it
    /// before then.
    /// </summary>
    public async Task ExecuteWithCommandAsync(string sql, Func<DbCommand, Task> commandAction)
    {
        await using var command = connection.CreateCommand();
        command.CommandText = sql;
        command.CommandTimeout = timeoutSeconds;
        await commandAction(command);
    }

    /// <summary>
    /// Binds the parameters positionally (1, 2, …) in the order of their keys.
    /// A null or empty map is a no-op.
    /// </summary>
    private static void AddParameters(DbCommand command, Dictionary<string, object>? parameters)
    {
        if (parameters == null || parameters.Count == 0)
            return;
        int position = 1;
        // Keys are sorted as strings, so keys p1, p2 and p10 bind as positions 1, 2 and 3 in the
        // order p1, p10, p2. Callers whose SQL refers to positions must name keys so that this
        // order matches.
        foreach (var entry in parameters.OrderBy(static p => p.Key))
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = position.ToString();
            parameter.Value = entry.Value;
            command.Parameters.Add(parameter);
            position++;
        }
    }

    /// <summary>
    /// Disposes the shared connection, which ends its session; any later call on this executor
    /// would use a disposed connection.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        await connection.DisposeAsync();
    }

}
