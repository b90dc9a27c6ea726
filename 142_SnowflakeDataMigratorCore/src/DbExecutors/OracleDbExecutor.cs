/*
 * Runs queries against Oracle through the keyed Oracle connector and configuration, overriding the
 * base executor's parameter binding and both query implementations. Each query opens its own
 * connection, binds parameters by name and reads every row into a dictionary keyed by column name.
 * It then disposes the reader, command and connection before returning. Non-null column values
 * pass through the external driver loader before they are stored, while database nulls become null
 * without reaching it.
 */
using System.Data.Common;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.Connectors;
using Snowflake.DataMigrator.Core.Infrastructure.DriverLoading;

namespace Snowflake.DataMigrator.Core.DbExecutors;

public class OracleDbExecutor(
    [FromKeyedServices("oracle")] IDbConnector dbConnector,
    ILogger<OracleDbExecutor> logger,
    [FromKeyedServices("oracle")] IDbExecutionConfiguration dbExecutionConfiguration,
    [FromKeyedServices("oracle")] IExternalDriverLoader driverLoader)
    : BaseDbExecutor(dbConnector, logger, dbExecutionConfiguration)
{
    /// <summary>
    /// Copies of the primary-constructor arguments for use in this class; the connector and
    /// configuration are also handed to the base class.
    /// </summary>
    private readonly IDbConnector _dbConnector = dbConnector;
    private readonly IDbExecutionConfiguration _config = dbExecutionConfiguration;
    private readonly IExternalDriverLoader _driverLoader = driverLoader;

    protected override void AddParameters(DbCommand command, Dictionary<string, object>? parameters)
    {
        // Parameter names are used exactly as given, with no prefix added; a null map adds
        // nothing.
        if (parameters == null) return;

        foreach (var param in parameters)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = param.Key;
            parameter.Value = param.Value;
            command.Parameters.Add(parameter);
        }
    }

    protected override async Task<List<Dictionary<string, object?>>> ExecuteQueryImplementationAsync(
        string query, Dictionary<string, object>? parameters, int? timeoutSeconds = null)
    {
        var results = new List<Dictionary<string, object?>>();

        await using var connection = await _dbConnector.OpenConnectionAsync();
        await using var command = connection.CreateCommand();

        command.CommandText = query;
        // An explicit timeout wins, otherwise the configured default applies; a caller passing 0
        // keeps 0 rather than getting the default.
        command.CommandTimeout = timeoutSeconds ?? _config.DefaultCommandTimeoutSeconds;

        AddParameters(command, parameters);

        await using var reader = await command.ExecuteReaderAsync();

        while (await reader.ReadAsync())
        {
            var row = new Dictionary<string, object?>();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                var rawValue = reader.IsDBNull(i) ? null : ReadColumnValue(reader, i);
                // If two columns share a name, the later one overwrites the earlier in the row.
                row[reader.GetName(i)] = rawValue;
            }

            results.Add(row);
        }

        return results;
    }

    protected override async Task<List<Dictionary<string, object?>>> ExecuteQueryImplementation(
        string query, Dictionary<string, object>? parameters, int? timeoutSeconds = null)
    {
        var results = new List<Dictionary<string, object?>>();

        await using var connection = await _dbConnector.OpenConnectionAsync();
        await using var command = connection.CreateCommand();

        command.CommandText = query;
        command.CommandTimeout = timeoutSeconds ?? _config.DefaultCommandTimeoutSeconds;

        AddParameters(command, parameters);

        // Execute the query synchronously on a thread pool thread.
        var reader = await Task.Run(() => command.ExecuteReader());
        // The reader is created outside a using declaration, so this block is what disposes it.
        // Rows are still read with ReadAsync, with the same null and driver handling as the async
        // variant.
        await using (reader)
        {
            while (await reader.ReadAsync())
            {
                var row = new Dictionary<string, object?>();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    var rawValue = reader.IsDBNull(i) ? null : ReadColumnValue(reader, i);
                    row[reader.GetName(i)] = rawValue;
                }

                results.Add(row);
            }
        }

        return results;
    }

    /// <summary>
    /// Reads the value at the specified <paramref name="ordinal"/> from the current row
    /// of a data reader and post-processes it through the <see cref="IExternalDriverLoader"/>.
    /// </summary>
    /// <param name="reader">The data reader positioned at the current row.</param>
    /// <param name="ordinal">The zero-based column ordinal to read.</param>
    /// <returns>The column value after driver-specific processing.</returns>
    private object? ReadColumnValue(DbDataReader reader, int ordinal)
    {
        var rawValue = reader.GetValue(ordinal);

        return _driverLoader.ProcessColumnValue(rawValue);
    }
}
