/*
 * Checks Snowflake connectivity before migration: it opens a connection, writes the connection
 * settings to the debug log, then queries the session's current warehouse and database. Only a
 * failure to open the connection, or an exception before the status is set, marks the handler
 * Failed, with the exception message. A missing warehouse or database, an empty result, or a
 * failing session query only logs warnings and the handler still reports Successful. A connection
 * that was opened is closed in every case.
 */
using System.Data;
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.Connectors;
using Snowflake.DataMigrator.Core.Connectors.ConnectionStringBuilders;
using Snowflake.DataMigrator.Core.DbExecutors;

namespace Snowflake.DataMigrator.Core.PreMigration.Snowflake;

public class SnowflakeConnectivityValidator: PreMigrationHandler
{
    private readonly SnowflakeConnectionStringBuilder? _connectionStringBuilder;
    private readonly IDbConnector _dbConnector;
    private readonly IDbExecutor _dbExecutor;
    private readonly ILogger<SnowflakeConnectivityValidator> _logger;

    public SnowflakeConnectivityValidator(
        [FromKeyedServices("snowflake")] IConnectionStringBuilder connectionStringBuilder,
        [FromKeyedServices("snowflake")] IDbConnector dbConnector,
        [FromKeyedServices("snowflake")] IDbExecutor dbExecutor,
        ILogger<SnowflakeConnectivityValidator> logger
    ) : base("Snowflake Connectivity Validator")
    {
        // The `as` cast leaves the field null when the keyed builder is another type; the
        // connection report then prints empty warehouse, user and account values instead of
        // throwing.
        _connectionStringBuilder = connectionStringBuilder as SnowflakeConnectionStringBuilder;
        _dbConnector = dbConnector;
        _dbExecutor = dbExecutor;
        _logger = logger;
    }

    public override async Task RunAsync()
    {
        // Declared outside the try so finally can close it; it stays null if OpenConnectionAsync
        // throws, and the null-conditional call then skips Close.
        IDbConnection? connection = null;

        try
        {
            connection = await _dbConnector.OpenConnectionAsync();

            ReportConnectionDetails(connection);

            // This call catches its own exceptions, so a failing session query cannot turn the
            // result into Failed.
            await ValidateSessionContextAsync();

            UpdateStatus(PreMigrationHandlerStatus.Successful);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Connection to Snowflake could not be established");
            UpdateStatus(
                PreMigrationHandlerStatus.Failed,
                $"Connection to Snowflake could not be established: {e.Message}"
            );
        }
        finally
        {
            connection?.Close();
        }
    }

    private void ReportConnectionDetails(IDbConnection connection)
    {
        string connectionDetails = new StringBuilder()
            .AppendLine("Snowflake Connection Information:")
            .AppendLine($"  Database: {connection.Database}")
            .AppendLine($"  Warehouse: {_connectionStringBuilder?.Warehouse}")
            .AppendLine($"  User: {_connectionStringBuilder?.User}")
            .AppendLine($"  Account: {_connectionStringBuilder?.Account}")
            .ToString();

        // Written at debug level only, so it appears only when that level is enabled.
        _logger.LogDebug(connectionDetails);
    }

    private async Task ValidateSessionContextAsync()
    {
        try
        {
            // The aliases fix the column names that the lookups below search for.
            List<Dictionary<string, object?>> rows = await _dbExecutor.ExecuteQueryAsync(
                "SELECT CURRENT_WAREHOUSE() AS CURRENT_WAREHOUSE, CURRENT_DATABASE() AS CURRENT_DATABASE"
            );

            if (rows.Count == 0)
            {
                _logger.LogWarning(
                    "Snowflake session context query returned no rows; CURRENT_WAREHOUSE() and CURRENT_DATABASE() could not be verified."
                );
                return;
            }

            // Only the first row is inspected.
            Dictionary<string, object?> row = rows[0];
            // Keys are compared ignoring case, so a row keyed current_warehouse still matches.
            object? currentWarehouse = GetDictionaryValueIgnoreKeyCase(row, "CURRENT_WAREHOUSE");
            object? currentDatabase = GetDictionaryValueIgnoreKeyCase(row, "CURRENT_DATABASE");

            if (IsUnsetSessionValue(currentWarehouse))
            {
                _logger.LogWarning(
                    "Snowflake CURRENT_WAREHOUSE() is null after connect. " +
                    "Downstream operations may fail with \"No active warehouse\" until a warehouse is selected."
                );
            }

            if (IsUnsetSessionValue(currentDatabase))
            {
                _logger.LogWarning(
                    "Snowflake CURRENT_DATABASE() is null after connect. " +
                    "Downstream operations may fail if a database context is required."
                );
            }
        }
        catch (Exception e)
        {
            // Any failure of the session check is logged as a warning and the method returns
            // normally.
            _logger.LogWarning(
                e,
                "Snowflake session context validation (CURRENT_WAREHOUSE / CURRENT_DATABASE) failed; continuing pre-migration."
            );
        }
    }

    /// <summary>
    /// Linear scan where the first key matching ignoring case wins; returns null when no key
    /// matches, which IsUnsetSessionValue treats as unset, so a missing column gives the same
    /// warning as a NULL value.
    /// </summary>
    private static object? GetDictionaryValueIgnoreKeyCase(
        IReadOnlyDictionary<string, object?> row,
        string key
    )
    {
        foreach (KeyValuePair<string, object?> kvp in row)
        {
            if (string.Equals(kvp.Key, key, StringComparison.OrdinalIgnoreCase))
            {
                return kvp.Value;
            }
        }

        return null;
    }

    /// <summary>
    /// Covers both a plain null and DBNull, which database readers use for SQL NULL.
    /// </summary>
    private static bool IsUnsetSessionValue(object? value)
        => value is null || value is DBNull;
}
