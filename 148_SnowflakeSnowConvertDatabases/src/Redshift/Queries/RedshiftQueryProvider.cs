using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
namespace Snowflake.SnowConvert.Databases.Redshift.Queries;

/// <summary>
/// Provides Redshift-specific queries for metadata, deployment, and object definitions.
/// </summary>
public class RedshiftQueryProvider : IQueryProvider
{
    /// <summary>
    /// Gets the query provider for retrieving Redshift metadata.
    /// </summary>
    public IMetadataQueries MetadataQueries { get; } = new RedshiftMetadataQueries();

    /// <summary>
    /// Gets the query provider for Redshift deployment operations.
    /// </summary>
    public IDeploymentQueries DeploymentQueries { get; } = new RedshiftDeploymentQueries();

    /// <summary>
    /// Gets the query provider for retrieving Redshift object definitions (DDL).
    /// </summary>
    public IObjectDefinitionQueries ObjectDefinitionQueries { get; } = new RedshiftObjectDefinitionQueries();

    /// <summary>
    /// Gets the supported database type.
    /// </summary>
    public DbType SupportedDatabaseType => DbType.Redshift;

    /// <summary>
    /// A minimal round-trip statement used to confirm the connection works.
    /// </summary>
    public string TestConnectionQuery => "SELECT 1;";
}
