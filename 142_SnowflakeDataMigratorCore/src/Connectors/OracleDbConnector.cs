/*
 * Opens Oracle connections through the driver loader registered under the "oracle" key, which
 * turns the connection string into a DbConnection. The string is built once in the constructor, so
 * a builder that rejects its input stops construction. Each OpenConnectionAsync call creates and
 * opens a new connection that the caller owns.
 */
using System.Data.Common;
using Microsoft.Extensions.DependencyInjection;
using Snowflake.DataMigrator.Core.Connectors.ConnectionStringBuilders;
using Snowflake.DataMigrator.Core.Infrastructure.DriverLoading;

namespace Snowflake.DataMigrator.Core.Connectors;

/// <summary>
/// Opens Oracle connections through the driver the user supplied.
/// </summary>
public class OracleDbConnector : IDbConnector
{
    private readonly string _connectionString;
    private readonly IExternalDriverLoader _driverLoader;

    public OracleDbConnector(
        [FromKeyedServices("oracle")] IConnectionStringBuilder connectionStringBuilder,
        [FromKeyedServices("oracle")] IExternalDriverLoader driverLoader)
    {
        _connectionString = connectionStringBuilder.Build();
        _driverLoader = driverLoader;
    }

    /// <summary>
    /// Virtual so a subclass can supply the connection without the loaded driver.
    /// </summary>
    public virtual DbConnection CreateConnection() => _driverLoader.CreateConnection(_connectionString);

    public async Task<DbConnection> OpenConnectionAsync()
    {
        // Created outside the try so a failed open can dispose it.
        var connection = CreateConnection();
        try
        {
            await connection.OpenAsync();
            return connection;
        }
        catch (Exception ex)
        {
            // Disposed before the exception is wrapped, so a failed open leaves no connection
            // behind; the driver's exception becomes the inner exception.
            await connection.DisposeAsync();
            throw new ConnectorException("Failed to open Oracle connection.", ex);
        }
    }
}
