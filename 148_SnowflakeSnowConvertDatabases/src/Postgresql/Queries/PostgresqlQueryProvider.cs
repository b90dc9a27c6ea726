/*
 * Groups the PostgreSQL query sets behind one provider. Each query object is created once per
 * provider instance by property initializers. Deployment is delegated to a not-supported
 * implementation, and the connection test is a constant one-row SELECT.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;

namespace Snowflake.SnowConvert.Databases.Postgresql.Queries;

/// <summary>
/// PostgreSQL-specific query provider.
/// Provides PostgreSQL-specific SQL queries for database operations.
/// </summary>
public class PostgresqlQueryProvider : IQueryProvider
{
    /// <inheritdoc/>
    public string TestConnectionQuery { get => "SELECT 1;"; }

    /// <inheritdoc/>
    public IMetadataQueries MetadataQueries { get; } = new PostgresqlMetadataQueries();

    /// <inheritdoc/>
    public IDeploymentQueries DeploymentQueries { get; } = new Core.Queries.NotSupportedDeploymentQueries();

    /// <summary>
    /// Supplies the catalog DDL queries for object definitions. Requests for kinds PostgreSQL lacks
    /// throw NotSupportedException.
    /// </summary>
    public IObjectDefinitionQueries ObjectDefinitionQueries { get; } = new PostgresqlObjectDefinitionQueries();

    /// <inheritdoc/>
    public DbType SupportedDatabaseType { get => DbType.Postgresql; }
}
