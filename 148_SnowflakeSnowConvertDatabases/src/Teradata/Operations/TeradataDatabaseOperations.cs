/*
 * Supplies Teradata's source-database operations by handing the six injected components to
 * DefaultSourceDatabaseOperations together with DbType.Teradata. The class adds no behavior of its
 * own, so every operation comes from the base.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;

namespace Snowflake.SnowConvert.Databases.Teradata.Operations;

public class TeradataDatabaseOperations : DefaultSourceDatabaseOperations
{
    /// <summary>
    /// The database type is fixed here rather than passed in, so callers cannot pick another.
    /// </summary>
    public TeradataDatabaseOperations(
        IQueryProvider queryProvider,
        IExecutorProvider executorProvider,
        IMetadataOperations metadataOperations,
        IDataMigrationOperations dataMigrationOperations,
        IObjectDefinitionOperations objectDefinitionOperations,
        IDeploymentOperations deploymentOperations)
        : base(
            queryProvider,
            executorProvider,
            metadataOperations,
            dataMigrationOperations,
            objectDefinitionOperations,
            deploymentOperations,
            DbType.Teradata)
    {
    }
}
