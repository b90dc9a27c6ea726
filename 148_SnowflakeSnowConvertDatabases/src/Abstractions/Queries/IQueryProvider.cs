namespace Snowflake.SnowConvert.Databases.Abstractions.Queries;

/// <summary>
/// Provides a unified interface for accessing all query providers that SnowConvert supports.
/// Encapsulates metadata, deployment, and object definition queries for specific database platforms.
/// </summary>
public interface IQueryProvider
{
    /// <summary>
    /// Gets the query provider for metadata operations (table structures, columns, statistics).
    /// </summary>
    IMetadataQueries MetadataQueries { get; }

    /// <summary>
    /// Gets the query provider for database deployment and context operations.
    /// </summary>
    IDeploymentQueries DeploymentQueries { get; }

    /// <summary>
    /// Gets the query provider for retrieving database object definitions.
    /// </summary>
    IObjectDefinitionQueries ObjectDefinitionQueries { get; }

    /// <summary>
    /// Gets the lightweight connectivity probe used by TestConnectionAsync.
    /// </summary>
    string TestConnectionQuery { get; }

    /// <summary>
    /// Gets the database type supported by this query provider.
    /// </summary>
    DbType SupportedDatabaseType { get; }
}
