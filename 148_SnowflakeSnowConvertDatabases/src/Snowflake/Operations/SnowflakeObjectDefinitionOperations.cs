/*
 * Reuses the default object definition operations but reports every object type as unsupported, so
 * DDL retrieval is not offered for Snowflake.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;

namespace Snowflake.SnowConvert.Databases.Snowflake.Operations;

/// <summary>
/// Snowflake-specific implementation of object definition operations.
/// Snowflake does not support DDL retrieval operations.
/// </summary>
public class SnowflakeObjectDefinitionOperations : DefaultObjectDefinitionOperations
{
    public SnowflakeObjectDefinitionOperations(
        IQueryProvider queryProvider,
        Abstractions.IExecutorProvider executorProvider,
        ILogger<SnowflakeObjectDefinitionOperations> logger)
        : base(queryProvider, executorProvider, logger) { }

    public override bool SupportsObjectType(TopLevelObjectType objectType)
    {
        // Returns false regardless of the argument, so any caller checking support sees no type it
        // can retrieve.
        return false;
    }
}
