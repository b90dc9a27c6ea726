/*
 * Binds Redshift source database operations to the shared default implementation: every injected
 * provider and operations component is passed unchanged to DefaultSourceDatabaseOperations, so all
 * behavior comes from the base class and those injected parts.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;


namespace Snowflake.SnowConvert.Databases.Redshift.Operations;

/// <summary>
/// Redshift database operations implementation.
/// </summary>
public class RedshiftDatabaseOperations : DefaultSourceDatabaseOperations
{
    /// <summary>
    /// Adds no logic of its own; the only Redshift-specific input is the DbType.Redshift tag passed
    /// as the last base argument.
    /// </summary>
    public RedshiftDatabaseOperations(
        IQueryProvider queryProvider,
        IExecutorProvider executorProvider,
        IMetadataOperations metadataOperations,
        IDataMigrationOperations dataMigrationOperations,
        IObjectDefinitionOperations objectDefinitionOperations,
        IDeploymentOperations deploymentOperations) : base(
        queryProvider,
        executorProvider,
        metadataOperations,
        dataMigrationOperations,
        objectDefinitionOperations,
        deploymentOperations,
        DbType.Redshift)
    {

    }
}
