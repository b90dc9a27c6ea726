/*
 * Contract for a provider that gets or creates database executors and connectors for a connection
 * string, closes one connection or all of them, and reports the DbType it supports.
 */
namespace Snowflake.SnowConvert.Databases.Abstractions;

using DataMigrator.Core.Connectors;
using DataMigrator.Core.DbExecutors;

public interface IExecutorProvider
{
    IDbExecutor GetOrCreateExecutorAsync(
        string connectionString,
        DbExecutionConfiguration? dbExecutionConfiguration = null);

    IDbConnector GetOrCreateConnector(
        string connectionString,
        DbExecutionConfiguration dbExecutionConfiguration);

    Task CloseConnectionAsync(string connectionString);

    Task CloseAllConnectionsAsync();

    DbType SupportedDatabaseType { get; }
}
