using Snowflake.SnowConvert.Databases.Abstractions.Models;

namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Provides object definition retrieval operations for database migration and analysis.
/// Supports retrieving DDL definitions for various top-level database objects across different database platforms.
/// </summary>
public interface IObjectDefinitionOperations : IOperationsContext
{
    /// <summary>
    /// Retrieves the DDL definition for a specified database object.
    /// Uses the configured connection context to query object metadata and return the SQL definition.
    /// </summary>
    /// <param name="objectSelector">Selection criteria for the object to retrieve (type, database, schema, name)</param>
    /// <returns>Object definition result containing SQL DDL or exclusion information</returns>
    Task<ObjectDefinitionInternalResult> GetObjectDefinitionAsync(ObjectSelector objectSelector);

    /// <summary>
    /// Determines whether a specific object type is supported for definition retrieval.
    /// Used for validation before attempting to retrieve object definitions.
    /// </summary>
    /// <param name="objectType">The object type to check for support</param>
    /// <returns>True if the object type is supported, false otherwise</returns>
    bool SupportsObjectType(TopLevelObjectType objectType);
}
