/*
 * Ties Redshift metadata operations to DefaultMetadataOperations without overrides, so behavior
 * comes from the base class and the injected query and executor providers.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Databases.Redshift.Operations;

/// <summary>
/// Implementation for metadata operations specific to Redshift.
/// </summary>
public class RedshiftMetadataOperations : DefaultMetadataOperations
{
    /// <summary>
    /// Hands all three dependencies straight to the base constructor; no Redshift-specific setup
    /// happens here.
    /// </summary>
    public RedshiftMetadataOperations(
        IQueryProvider queryProvider,
        IExecutorProvider executorProvider,
        ILogger<RedshiftMetadataOperations> logger
    ) : base(queryProvider, executorProvider, logger) { }
}
