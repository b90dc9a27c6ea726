/*
 * Binds the default source-database operations to Azure Synapse. It adds no behavior of its own
 * and only hands its six collaborators to the base class, together with the AzureSynapse database
 * type.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;

namespace Snowflake.SnowConvert.Databases.AzureSynapse.Operations;

/// <summary>
/// Database operations for Azure Synapse dedicated SQL pool (data warehouse)
/// </summary>
public class AzureSynapseDatabaseOperations : DefaultSourceDatabaseOperations
{
    /// <summary>
    /// All six dependencies are passed to the base unchanged and in the same order. The fixed
    /// DbType.AzureSynapse is the only value this class supplies itself.
    /// </summary>
    public AzureSynapseDatabaseOperations(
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
            DbType.AzureSynapse)
    {
    }
}
