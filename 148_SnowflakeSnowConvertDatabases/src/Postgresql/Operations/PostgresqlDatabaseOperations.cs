using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvert.Databases.Postgresql.Queries;

namespace Snowflake.SnowConvert.Databases.Postgresql.Operations;

/// <summary>
/// PostgreSQL-specific database operations implementation.
/// Provides access to specialized operations including schema inventory and data migration.
/// </summary>
public class PostgresqlDatabaseOperations : DefaultSourceDatabaseOperations
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PostgresqlDatabaseOperations"/> class.
    /// </summary>
    /// <param name="queryProvider">The query provider for SQL operations.</param>
    /// <param name="executorProvider">The executor provider for database connections.</param>
    /// <param name="metadataOperations">The metadata operations implementation for this database type.</param>
    /// <param name="dataMigrationOperations">The data migration operations for transferring data to Snowflake.</param>
    /// <param name="objectDefinitionOperations">The object definition operations implementation for this database type.</param>
    /// <param name="deploymentOperations">The deployment operations implementation for this database type.</param>
    public PostgresqlDatabaseOperations(
        IQueryProvider queryProvider,
        IExecutorProvider executorProvider,
        IMetadataOperations metadataOperations,
        IDataMigrationOperations dataMigrationOperations,
        IObjectDefinitionOperations objectDefinitionOperations,
        IDeploymentOperations deploymentOperations)
        : base(queryProvider, executorProvider, metadataOperations, dataMigrationOperations, objectDefinitionOperations, deploymentOperations, DbType.Postgresql)
    {
    }
}
