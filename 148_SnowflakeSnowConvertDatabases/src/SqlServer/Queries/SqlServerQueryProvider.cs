using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;

namespace Snowflake.SnowConvert.Databases.SqlServer.Queries;

/// <summary>
/// SQL Server implementation of the query provider
/// </summary>
public class SqlServerQueryProvider : IQueryProvider
{
    /// <summary>
    /// Gets the SQL Server-specific metadata queries
    /// </summary>
    public IMetadataQueries MetadataQueries { get; } = new SqlServerMetadataQueries();

    /// <summary>
    /// Gets the SQL Server-specific deployment queries
    /// </summary>
    public IDeploymentQueries DeploymentQueries { get; } = new SqlServerDeploymentQueries();

    /// <summary>
    /// Gets the SQL Server-specific object definition queries
    /// </summary>
    public IObjectDefinitionQueries ObjectDefinitionQueries { get; } = new SqlServerObjectDefinitionQueries();

    /// <summary>
    /// Gets the SQL Server test connection query
    /// </summary>
    public string TestConnectionQuery => "SELECT 1";

    /// <summary>
    /// Gets the supported database type
    /// </summary>
    public DbType SupportedDatabaseType => DbType.SqlServer;
}
