/*
 * PostgreSQL metadata operations that add no overrides: all behavior comes from the default
 * implementation, and the constructor only forwards its dependencies with a PostgreSQL-typed
 * logger.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;

namespace Snowflake.SnowConvert.Databases.Postgresql.Operations;

public class PostgresqlMetadataOperations : DefaultMetadataOperations
{
    public PostgresqlMetadataOperations(
        IQueryProvider queryProvider,
        IExecutorProvider executorProvider,
        ILogger<PostgresqlMetadataOperations> logger
    ) : base(queryProvider, executorProvider, logger)
    {
    }
}
