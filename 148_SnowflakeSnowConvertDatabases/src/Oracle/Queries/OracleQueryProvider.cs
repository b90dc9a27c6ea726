/*
 * Bundles Oracle's query sets behind the provider interface: metadata listing, DDL retrieval, a
 * connection probe, and a deployment query set that is not supported.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Queries;

namespace Snowflake.SnowConvert.Databases.Oracle.Queries;

/// <summary>
/// Oracle implementation of query operations for metadata and DDL extraction.
/// </summary>
public class OracleQueryProvider : IQueryProvider
{
    /// <summary>
    /// DUAL is Oracle's one-row table, so the probe returns a single row when the connection works.
    /// </summary>
    public string TestConnectionQuery => "SELECT 1 FROM DUAL";

    public DbType SupportedDatabaseType => DbType.Oracle;

    /// <summary>
    /// Each provider instance creates its query sets once and reuses them.
    /// </summary>
    public IMetadataQueries MetadataQueries { get; } = new OracleMetadataQueries();

    public IDeploymentQueries DeploymentQueries { get; } = new NotSupportedDeploymentQueries();

    public IObjectDefinitionQueries ObjectDefinitionQueries { get; } = new OracleObjectDefinitionQueries();
}
