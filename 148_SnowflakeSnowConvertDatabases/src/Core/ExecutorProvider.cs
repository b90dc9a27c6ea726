/*
 * Maps one configured database type to a connector and an executor for a given connection string.
 * GetOrCreateExecutorAsync sends BigQuery straight to its own executor. For every other type it
 * first asks GetOrCreateConnector for a connector built from a type-specific connection string
 * builder, then wraps that connector in the matching executor, using a logger from the shared
 * factory. Teradata and Oracle also need an external driver loader, fetched through
 * GetRequiredDriverLoader from the optional cache. Nothing is kept between calls, so each call
 * builds new objects and the close and dispose members have nothing to release.
 */
using System;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.Connectors;
using Snowflake.DataMigrator.Core.Connectors.ConnectionStringBuilders;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.DataMigrator.Core.Infrastructure.DriverLoading;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.BigQuery;
using Snowflake.SnowConvert.Databases.Core.DriverLoading;
using IDbConnector = Snowflake.DataMigrator.Core.Connectors.IDbConnector;
using IDbExecutor = Snowflake.DataMigrator.Core.DbExecutors.IDbExecutor;

namespace Snowflake.SnowConvert.Databases.Core;

public class ExecutorProvider : IExecutorProvider, IDisposable
{
    /// <summary>
    /// Fixed at construction, and every switch below dispatches on it, so one provider serves
    /// exactly one database type.
    /// </summary>
    public DbType SupportedDatabaseType { get; }

    private ILoggerFactory loggerFactory;
    /// <summary>
    /// May hold null when the constructor got none. Only Teradata and Oracle read it, through
    /// GetRequiredDriverLoader, which turns a null into an InvalidOperationException at use time
    /// rather than at construction.
    /// </summary>
    private IDriverLoaderCache driverLoaderCache;

    public ExecutorProvider(
        DbType dbType,
        ILoggerFactory loggerFactory,
        IDriverLoaderCache? driverLoaderCache = null)
    {
        this.loggerFactory = loggerFactory;
        // The null-forgiving operator keeps a missing cache as null instead of failing here, so
        // providers for types that need no driver loader can be built without one.
        this.driverLoaderCache = driverLoaderCache!;
        SupportedDatabaseType = dbType;
    }

    public IDbExecutor GetOrCreateExecutorAsync(
        string connectionString,
        DbExecutionConfiguration dbExecutionConfiguration)
    {
        // A null configuration falls back to a default instance, so the connector and executor
        // constructors below never receive null.
        dbExecutionConfiguration ??= new DbExecutionConfiguration(60, false);

        // BigQuery must be handled before GetOrCreateConnector, which throws NotSupportedException
        // for it. Its executor takes the raw connection string instead of a connector.
        if (SupportedDatabaseType == DbType.BigQuery)
        {
            var bigQueryLogger = loggerFactory.CreateLogger<BigQueryDbExecutor>();
            return new BigQueryDbExecutor(connectionString, bigQueryLogger);
        }

        // The connector is built first because each executor below is constructed around it. For
        // Oracle this means the driver loader is resolved twice, once inside GetOrCreateConnector
        // and once for the executor.
        var connector = GetOrCreateConnector(connectionString, dbExecutionConfiguration);
        IDbExecutor executor;
        switch (SupportedDatabaseType)
        {
            case DbType.SqlServer:
            case DbType.AzureSynapse:
                var sqlServerLogger = loggerFactory.CreateLogger<SqlServerDbExecutor>();
                executor = new SqlServerDbExecutor(connector, sqlServerLogger, dbExecutionConfiguration);
                break;
            case DbType.Redshift:
                var redshiftLogger = loggerFactory.CreateLogger<RedshiftDbExecutor>();
                executor = new RedshiftDbExecutor(connector, redshiftLogger, dbExecutionConfiguration);
                break;
            case DbType.Snowflake:
                var snowflakeLogger = loggerFactory.CreateLogger<SnowflakeDbExecutor>();
                executor = new SnowflakeDbExecutor(connector, snowflakeLogger, dbExecutionConfiguration);
                break;
            case DbType.Teradata:
                var teradataLogger = loggerFactory.CreateLogger<TeradataDbExecutor>();
                executor = new TeradataDbExecutor(connector, teradataLogger, dbExecutionConfiguration);
                break;
            case DbType.Oracle:
                var oracleDriverLoader = GetRequiredDriverLoader(DbType.Oracle);
                var oracleLogger = loggerFactory.CreateLogger<OracleDbExecutor>();
                executor = new OracleDbExecutor(connector, oracleLogger, dbExecutionConfiguration, oracleDriverLoader);
                break;
            case DbType.Postgresql:
                var postgresLogger = loggerFactory.CreateLogger<PostgresDbExecutor>();
                executor = new PostgresDbExecutor(connector, postgresLogger, dbExecutionConfiguration);
                break;
            // Reached for any DbType value that has no case here, including BigQuery only if the
            // earlier early return were bypassed.
            default:
                throw new NotImplementedException(
                    $"ExecutorProvider does not support database type {SupportedDatabaseType}");
        }
        return executor;
    }

    public IDbConnector GetOrCreateConnector(
        string connectionString,
        DbExecutionConfiguration dbExecutionConfiguration)
    {
        switch (SupportedDatabaseType)
        {
            // SQL Server and Azure Synapse share the same connection string builder and connector
            // type.
            case DbType.SqlServer:
            case DbType.AzureSynapse:
            {
                var connectionStringBuilder = new SqlServerConnectionStringBuilder(connectionString);
                return new SqlServerDbConnector(connectionStringBuilder);
            }
            case DbType.Redshift:
            {
                var connectionStringBuilder = new RedshiftConnectionStringBuilder(connectionString);
                return new RedshiftDbConnector(connectionStringBuilder);
            }
            case DbType.Snowflake:
            {
                var connectionStringBuilder = new SnowflakeConnectionStringBuilder(connectionString);
                var logger = loggerFactory.CreateLogger<SnowflakeDbConnector>();
                return new SnowflakeDbConnector(connectionStringBuilder, dbExecutionConfiguration, logger);
            }
            // The driver loader is resolved before the builder is created, so a missing cache
            // fails before any connection string parsing, and the same loader instance goes to
            // both the builder and the connector.
            case DbType.Teradata:
            {
                var driverLoader = GetRequiredDriverLoader(DbType.Teradata);
                var connectionStringBuilder = new TeradataConnectionStringBuilder(connectionString, driverLoader);
                return new TeradataDbConnector(connectionStringBuilder, driverLoader);
            }
            case DbType.Oracle:
            {
                var driverLoader = GetRequiredDriverLoader(DbType.Oracle);
                var connectionStringBuilder = new OracleConnectionStringBuilder(connectionString, driverLoader);
                return new OracleDbConnector(connectionStringBuilder, driverLoader);
            }
            case DbType.Postgresql:
            {
                var connectionStringBuilder = new PostgresqlConnectionStringBuilder(connectionString);
                return new PostgresDbConnector(connectionStringBuilder);
            }
            // Kept as its own case so a BigQuery request that reaches this method gets a specific
            // message rather than the generic unsupported-type error.
            case DbType.BigQuery:
                throw new NotSupportedException(
                    "BigQuery uses BigQueryDbExecutor directly; IDbConnector is not supported.");
            default:
                throw new NotImplementedException(
                    $"ExecutorProvider does not support database type {SupportedDatabaseType}");
        }
    }

    /// <summary>
    /// No connection is kept per connection string (see GetOrCreateExecutorAsync), so there is
    /// none to close; the caller disposes what it opened.
    /// </summary>
    public Task CloseConnectionAsync(string connectionString) => Task.CompletedTask;

    /// <summary>
    /// Same as CloseConnectionAsync: nothing is kept, so nothing is closed.
    /// </summary>
    public Task CloseAllConnectionsAsync() => Task.CompletedTask;

    /// <summary>
    /// Empty because the provider keeps no reference to the connectors or executors it returns and
    /// holds no other disposable state.
    /// </summary>
    public void Dispose()
    {
    }

    /// <summary>
    /// Resolves the eagerly-loaded external driver for a database type or throws with
    /// a clear message when none was wired up (e.g. the executor was constructed without
    /// an IDriverLoaderCache).
    /// </summary>
    private IExternalDriverLoader GetRequiredDriverLoader(DbType forDbType)
    {
        // Checked here rather than in the constructor so that only the types that actually need a
        // driver loader fail when it is absent.
        if (driverLoaderCache == null)
        {
            throw new InvalidOperationException(
                $"No IDriverLoaderCache was provided to ExecutorProvider for {forDbType}. " +
                $"This is a configuration error.");
        }
        return driverLoaderCache.Get(forDbType);
    }
}
