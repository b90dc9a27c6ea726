using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;

namespace Snowflake.SnowConvert.Databases.SqlServer.Operations;

/// <summary>
/// SQL Server implementation of metadata operations
/// </summary>
public class SqlServerMetadataOperations(
    IQueryProvider queryProvider,
    IExecutorProvider executorProvider,
    ILogger<SqlServerMetadataOperations> logger)
    : DefaultMetadataOperations(queryProvider, executorProvider, logger);
