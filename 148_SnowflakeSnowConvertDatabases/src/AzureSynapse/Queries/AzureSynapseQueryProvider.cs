using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Identifiers;

namespace Snowflake.SnowConvert.Databases.AzureSynapse.Queries;

/// <summary>
/// Query provider for Azure Synapse dedicated SQL pool (data warehouse)
/// </summary>
public class AzureSynapseQueryProvider : IQueryProvider
{
    /// <summary>
    /// Gets the metadata queries for Azure Synapse
    /// </summary>
    public IMetadataQueries MetadataQueries { get; } = new AzureSynapseMetadataQueries();

    /// <summary>
    /// Gets the deployment queries for Azure Synapse
    /// </summary>
    public IDeploymentQueries DeploymentQueries { get; } = new AzureSynapseDeploymentQueries();

    /// <summary>
    /// Gets the object definition queries for Azure Synapse
    /// </summary>
    public IObjectDefinitionQueries ObjectDefinitionQueries { get; } = new AzureSynapseObjectDefinitionQueries();

    /// <summary>
    /// Gets the SQL query to test database connectivity
    /// </summary>
    public string TestConnectionQuery => "SELECT 1";

    /// <summary>
    /// Gets the database type supported by this provider
    /// </summary>
    public Abstractions.DbType SupportedDatabaseType => Abstractions.DbType.AzureSynapse;
}
