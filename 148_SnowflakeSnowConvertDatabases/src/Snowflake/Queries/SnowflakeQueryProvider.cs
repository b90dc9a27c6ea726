using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Queries;

namespace Snowflake.SnowConvert.Databases.Snowflake.Queries;

/// <summary>
/// Snowflake-specific query provider implementation.
/// </summary>
public class SnowflakeQueryProvider : IQueryProvider
{
    /// <inheritdoc />
    public string TestConnectionQuery => "SELECT 1;";

    /// <inheritdoc />
    public DbType SupportedDatabaseType => DbType.Snowflake;

    /// <inheritdoc />
    public IMetadataQueries MetadataQueries { get; } = new SnowflakeMetadataQueries();

    /// <inheritdoc />
    public IDeploymentQueries DeploymentQueries { get; } = new SnowflakeDeploymentQueries();

    /// <inheritdoc />
    public IObjectDefinitionQueries ObjectDefinitionQueries { get; } = new NotSupportedObjectDefinitionQueries();
}
