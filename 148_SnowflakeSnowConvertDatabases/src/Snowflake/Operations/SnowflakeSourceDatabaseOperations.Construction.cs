/*
 * Builds the Snowflake source operations from the injected providers and operation sets. The base
 * gets them along with DbType.Snowflake, and the instance keeps the query provider, the logger and
 * a factory that turns a connection string into a Snowflake driver connection.
 */
using System.Data.Common;
using Microsoft.Extensions.Logging;
using Snowflake.Data.Client;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;

namespace Snowflake.SnowConvert.Databases.Snowflake.Operations;

public partial class SnowflakeSourceDatabaseOperations
{
    /// <summary>
    /// Snowflake read as a source: the connection test opens a native driver connection on the
    /// normalized connection string.
    /// </summary>
    public SnowflakeSourceDatabaseOperations(
        IQueryProvider queryProvider,
        IExecutorProvider executorProvider,
        IMetadataOperations metadataOperations,
        IDataMigrationOperations dataMigrationOperations,
        IObjectDefinitionOperations objectDefinitionOperations,
        IDeploymentOperations deploymentOperations,
        ILogger<SnowflakeSourceDatabaseOperations> logger)
        : base(queryProvider, executorProvider, metadataOperations, dataMigrationOperations,
            objectDefinitionOperations, deploymentOperations, DbType.Snowflake)
    {
        _queryProvider = queryProvider;
        _logger = logger;
        // Each call to the factory makes a new, unopened SnowflakeDbConnection for the string it
        // is given; opening it is left to the caller.
        _connectionFactory = connectionString => new SnowflakeDbConnection(connectionString);
    }
}
