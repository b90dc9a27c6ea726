/*
 * Pre-migration check that opens a connection through the connector registered under the
 * "sqlserver" key, logs the connected database name, and closes the connection again. Any
 * exception becomes a Failed status with a generic message.
 */
using System.Data;
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.Connectors;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.DataMigrator.Core.Infrastructure;

namespace Snowflake.DataMigrator.Core.PreMigration.SqlServer;

public class SqlServerConnectivityValidator : PreMigrationHandler
{
    private readonly IDbConnector _dbConnector;
    private readonly ILogger<SqlServerConnectivityValidator> _logger;

    public SqlServerConnectivityValidator([FromKeyedServices("sqlserver")] IDbConnector dbConnector, ILogger<SqlServerConnectivityValidator> logger) : base("SQL Server Connection Validator")
    {
        _dbConnector = dbConnector;
        _logger = logger;
    }

    public override async Task RunAsync()
    {
        // Declared outside the try so the finally block can close it; it stays null if opening
        // throws, hence the null-conditional Close.
        IDbConnection? connection = null;
        try
        {
            connection = await _dbConnector.OpenConnectionAsync();
            LogConnectionDetails(connection);
            UpdateStatus(PreMigrationHandlerStatus.Successful);
        }
        catch (Exception e)
        {
            var error = "Connection to SQL Server could not be established";
            _logger.LogError(e, error);
            UpdateStatus(PreMigrationHandlerStatus.Failed, error + ". Check the logs for more details.");
        }
        finally
        {
            connection?.Close();
        }
    }

    private void LogConnectionDetails(IDbConnection connection)
    {
        var connectionInfo = new StringBuilder()
            .AppendLine("SQL Server Connection Information:")
            .AppendLine($"  Database: {connection.Database}")
            .ToString();

        // Written at debug level, so it appears only when that level is enabled.
        _logger.LogDebug(connectionInfo);
    }
}
