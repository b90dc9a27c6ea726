using System.Data.Common;

namespace Snowflake.DataMigrator.Core.Connectors;

/// <summary>
/// Opens connections to one database. The caller owns and disposes the returned connection.
/// </summary>
public interface IDbConnector
{
    /// <summary>
    /// Returns an open connection; failures are reported as <see cref="ConnectorException"/>.
    /// </summary>
    Task<DbConnection> OpenConnectionAsync();
}
