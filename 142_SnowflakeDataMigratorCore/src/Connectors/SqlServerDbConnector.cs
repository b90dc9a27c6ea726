/*
 * Opens SQL Server connections from a string produced by the keyed "sqlserver" builder, attaching
 * exponential retry logic to the open call and reporting failures as ConnectorException with the
 * target database name.
 */
using System.Data.Common;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.DependencyInjection;
using Snowflake.DataMigrator.Core.Connectors.ConnectionStringBuilders;

namespace Snowflake.DataMigrator.Core.Connectors;

public class SqlServerDbConnector : IDbConnector
{
    private readonly string _connectionString;

    public SqlServerDbConnector([FromKeyedServices("sqlserver")] IConnectionStringBuilder connectionStringBuilder) =>
        _connectionString = connectionStringBuilder.Build();

    public virtual DbConnection CreateConnection() => new SqlConnection(_connectionString);

    public async Task<DbConnection> OpenConnectionAsync()
    {
        try
        {
            // Up to 5 attempts with a 5 second base delay that grows exponentially but waits at
            // most 20 seconds between tries.
            var retryProvider = SqlConfigurableRetryFactory.CreateExponentialRetryProvider(
                new SqlRetryLogicOption
                {
                    NumberOfTries = 5,
                    DeltaTime = TimeSpan.FromSeconds(5),
                    MaxTimeInterval = TimeSpan.FromSeconds(20)
                });

            var connection = CreateConnection();
            // CreateConnection is virtual, so the retry provider is attached only when it actually
            // returns a SqlConnection.
            if (connection is SqlConnection sqlConnection) sqlConnection.RetryLogicProvider = retryProvider;

            try
            {
                await connection.OpenAsync();
            }
            catch
            {
                // The failed connection is disposed before rethrowing so it is not leaked; the
                // outer catch then wraps the error.
                await connection.DisposeAsync();
                throw;
            }
            return connection;
        }
        catch (Exception e)
        {
            throw new ConnectorException($"Failed to open SQL Server connection to database '{DatabaseName()}': {e.Message}", e);
        }
    }

    private string DatabaseName()
    {
        try
        {
            // Reparses the stored string only to name the database in the error message; a parse
            // failure yields an empty name instead of masking the real error.
            return new SqlConnectionStringBuilder(_connectionString).InitialCatalog;
        }
        catch (ArgumentException)
        {
            return string.Empty;
        }
    }
}
