/*
 * Wires the six injected operation components into the shared default source-database operations
 * base and tags them with the Oracle database type. No behaviour is overridden here, so every
 * operation runs as the base class defines it.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;

namespace Snowflake.SnowConvert.Databases.Oracle.Operations;

/// <summary>
/// Oracle-specific database operations implementation extending DefaultSourceDatabaseOperations.
/// </summary>
public class OracleDatabaseOperations : DefaultSourceDatabaseOperations
{
    /// <summary>
    /// Every dependency goes to the base unchanged. DbType.Oracle is a fixed argument rather than
    /// an injected one, so each instance reports Oracle whichever providers it receives.
    /// </summary>
    public OracleDatabaseOperations(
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
            DbType.Oracle)
    {
    }
}
