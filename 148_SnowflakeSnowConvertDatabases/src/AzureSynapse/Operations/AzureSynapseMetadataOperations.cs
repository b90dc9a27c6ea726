/*
 * Specializes the default metadata operations for Azure Synapse without overriding anything, so
 * every metadata call runs the base implementation.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;

namespace Snowflake.SnowConvert.Databases.AzureSynapse.Operations;

/// <summary>
/// Metadata operations for Azure Synapse.
/// Uses the default metadata operations.
/// </summary>
public class AzureSynapseMetadataOperations : DefaultMetadataOperations
{
    /// <summary>
    /// The logger is typed to this class, so its log category names the Synapse class rather than
    /// the base.
    /// </summary>
    public AzureSynapseMetadataOperations(
        IQueryProvider queryProvider,
        IExecutorProvider executorProvider,
        ILogger<AzureSynapseMetadataOperations> logger)
        : base(queryProvider, executorProvider, logger)
    {
    }
}
