/*
 * Gives callers Teradata's query sources: a connection test query, the database type, and one
 * metadata, deployment and object-definition query object each, created once per provider
 * instance.
 */
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Databases.Teradata.Queries;

public class TeradataQueryProvider : IQueryProvider
{
    public string TestConnectionQuery => "SELECT 1;";
    public DbType SupportedDatabaseType => DbType.Teradata;

    public IMetadataQueries MetadataQueries { get; } = new TeradataMetadataQueries();

    public IDeploymentQueries DeploymentQueries { get; } = new TeradataDeploymentQueries();

    public IObjectDefinitionQueries ObjectDefinitionQueries { get; } = new TeradataObjectDefinitionQueries();
}
