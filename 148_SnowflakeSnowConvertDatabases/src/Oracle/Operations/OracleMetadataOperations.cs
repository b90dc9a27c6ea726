/*
 * Supplies Oracle metadata operations by reusing the default implementation unchanged, with an
 * injected query provider, executor provider and typed logger.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Databases.Oracle.Operations;

/// <summary>
/// Oracle-specific metadata operations implementation.
/// </summary>
public class OracleMetadataOperations : DefaultMetadataOperations
{
    /// <summary>
    /// Arguments go straight to the base. The generic logger type tags log entries with this
    /// class's name.
    /// </summary>
    public OracleMetadataOperations(
        IQueryProvider queryProvider,
        IExecutorProvider executorProvider,
        ILogger<OracleMetadataOperations> logger)
        : base(queryProvider, executorProvider, logger)
    {
    }
}
