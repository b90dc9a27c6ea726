/*
 * Binds the SQL Server operation components to the shared source-database base class and tags them
 * with the SQL Server database type; everything it does comes from that base and the injected
 * components.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;

namespace Snowflake.SnowConvert.Databases.SqlServer.Operations;

/// <summary>
/// Adds no members of its own: the six injected components are passed on unchanged, in the base
/// constructor's order, with DbType.SqlServer as the last argument.
/// </summary>
public class SqlServerDatabaseOperations(
    IQueryProvider queryProvider,
    IExecutorProvider executorProvider,
    IMetadataOperations metadataOperations,
    IDataMigrationOperations dataMigrationOperations,
    IObjectDefinitionOperations objectDefinitionOperations,
    IDeploymentOperations deploymentOperations)
    : DefaultSourceDatabaseOperations(
        queryProvider,
        executorProvider,
        metadataOperations,
        dataMigrationOperations,
        objectDefinitionOperations,
        deploymentOperations,
        DbType.SqlServer);
