/*
 * Teradata metadata operations add no behavior of their own: the constructor passes the query
 * provider, executor provider and logger to DefaultMetadataOperations, so all listing logic comes
 * from that base class and the queries the provider supplies.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;

namespace Snowflake.SnowConvert.Databases.Teradata.Operations
{
    /// <summary>
    /// Teradata-specific implementation of metadata operations.
    /// Uses default query-provider-driven implementations.
    /// </summary>
    public class TeradataMetadataOperations : DefaultMetadataOperations
    {
        public TeradataMetadataOperations(
            IQueryProvider queryProvider,
            IExecutorProvider executorProvider,
            Microsoft.Extensions.Logging.ILogger<TeradataMetadataOperations> logger)
            : base(queryProvider, executorProvider, logger)
        {
        }
    }
}
