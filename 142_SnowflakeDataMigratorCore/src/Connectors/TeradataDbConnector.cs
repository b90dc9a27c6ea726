/*
 * Opens Teradata connections through an externally loaded driver, both resolved under the
 * "teradata" key, building the connection string once in the constructor.
 */
using System.Data.Common;
using Microsoft.Extensions.DependencyInjection;
using Snowflake.DataMigrator.Core.Connectors.ConnectionStringBuilders;
using Snowflake.DataMigrator.Core.Infrastructure.DriverLoading;

namespace Snowflake.DataMigrator.Core.Connectors;

public class TeradataDbConnector : IDbConnector
{
    private readonly string _connectionString;
    private readonly IExternalDriverLoader _driverLoader;

    public TeradataDbConnector(
        [FromKeyedServices("teradata")] IConnectionStringBuilder connectionStringBuilder,
        [FromKeyedServices("teradata")] IExternalDriverLoader driverLoader)
    {
        _connectionString = connectionStringBuilder.Build();
        _driverLoader = driverLoader;
    }

    /// <summary>
    /// The loader supplies the provider-specific connection object, so this connector does not
    /// depend on the Teradata driver type directly.
    /// </summary>
    public virtual DbConnection CreateConnection() => _driverLoader.CreateConnection(_connectionString);

    public async Task<DbConnection> OpenConnectionAsync()
    {
        var connection = CreateConnection();
        try
        {
            await connection.OpenAsync();
            return connection;
        }
        catch (Exception ex)
        {
            // The connection is disposed before the failure is wrapped in a ConnectorException, so
            // a failed open leaves nothing open.
            await connection.DisposeAsync();
            throw new ConnectorException("Failed to open Teradata connection.", ex);
        }
    }
}
