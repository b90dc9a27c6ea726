/*
 * Maps object query rows to DTOs through the default mapping, then, for database listings only,
 * removes the INFORMATION_SCHEMA and SNOWFLAKE entries so they are not returned as user databases;
 * other object types pass through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;

namespace Snowflake.SnowConvert.Databases.Snowflake.Operations;

/// <summary>
/// Snowflake-specific implementation of metadata operations.
/// </summary>
public class SnowflakeMetadataOperations : DefaultMetadataOperations
{
    public SnowflakeMetadataOperations(
        Abstractions.Queries.IQueryProvider queryProvider,
        Abstractions.IExecutorProvider executorProvider,
        ILogger<SnowflakeMetadataOperations> logger)
        : base(queryProvider, executorProvider, logger)
    {
    }

    protected override IEnumerable<ObjectMetadataDto> MapObjectsToDtosAsync(
        List<Dictionary<string, object?>> objectResults,
        TopLevelObjectType objectType)
    {
        // The base mapping runs first, so the filter below works on finished DTOs rather than raw
        // row dictionaries.
        var mappedObjects = base.MapObjectsToDtosAsync(objectResults, objectType);

        if (objectType == TopLevelObjectType.Database)
        {
            // Names are compared ordinal case-insensitively, so "snowflake" is dropped as well as
            // "SNOWFLAKE"; ToList materialises the filtered sequence once.
            mappedObjects = mappedObjects.Where(dto =>
                !string.Equals(dto.Name, "INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase)
                && !string.Equals(dto.Name, "SNOWFLAKE", StringComparison.OrdinalIgnoreCase)).ToList();
        }

        return mappedObjects;
    }
}
