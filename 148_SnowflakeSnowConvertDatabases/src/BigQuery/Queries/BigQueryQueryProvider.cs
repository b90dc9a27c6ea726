using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Queries;

namespace Snowflake.SnowConvert.Databases.BigQuery.Queries;

/// <summary>
/// BigQuery query provider - central factory for all BigQuery queries
/// </summary>
public class BigQueryQueryProvider : IQueryProvider
{
    /// <summary>
    /// Test connection query to validate BigQuery connectivity
    /// </summary>
    public string TestConnectionQuery => "SELECT 1";
    /// <summary>
    /// Database type that the provider supports
    /// </summary>
    public DbType SupportedDatabaseType => DbType.BigQuery;

    /// <summary>
    /// Metadata query provider
    /// </summary>
    public IMetadataQueries MetadataQueries { get; } = new BigQueryMetadataQueries();
    /// <summary>
    /// Deployment query provider
    /// </summary>
    public IDeploymentQueries DeploymentQueries { get; } = new NotSupportedDeploymentQueries();
    /// <summary>
    /// Object definition query provider
    /// </summary>
    public IObjectDefinitionQueries ObjectDefinitionQueries { get; } = new BigQueryObjectDefinitionQueries();
}
