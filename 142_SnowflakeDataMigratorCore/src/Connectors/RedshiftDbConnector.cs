using System.Data.Common;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Snowflake.DataMigrator.Core.Connectors.ConnectionStringBuilders;

namespace Snowflake.DataMigrator.Core.Connectors;

/// <summary>
/// Opens Redshift connections through Npgsql (Redshift speaks the PostgreSQL protocol).
/// </summary>
public class RedshiftDbConnector : IDbConnector
{
    private readonly string _connectionString;

    public RedshiftDbConnector([FromKeyedServices("redshift")] IConnectionStringBuilder connectionStringBuilder) =>
        _connectionString = connectionStringBuilder.Build();

    /// <summary>
    /// Virtual so tests can supply a different connection.
    /// </summary>
    public virtual DbConnection CreateConnection() => new NpgsqlConnection(_connectionString);

    public async Task<DbConnection> OpenConnectionAsync()
    {
        var connection = CreateConnection();
        try
        {
            await connection.OpenAsync();
            return connection;
        }
        catch (Exception e)
        {
            await connection.DisposeAsync();
            throw new ConnectorException($"Failed to open Redshift connection: {e.Message}", e);
        }
    }
}
