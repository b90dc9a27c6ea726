using Snowflake.SnowConvert.Databases.Abstractions.Models;

namespace Snowflake.SnowConvert.Databases.Abstractions.Queries;

/// <summary>
/// Provides database deployment and context management operations.
/// </summary>
public interface IDeploymentQueries
{
    /// <summary>
    /// Gets the SQL query to switch to a specific database context.
    /// </summary>
    /// <param name="databaseName">Name of the database to switch to</param>
    /// <returns>SQL query string to execute</returns>
    string GetUseDatabaseQuery(string databaseName);

    /// <summary>
    /// Gets the SQL query to switch to a specific schema context.
    /// </summary>
    /// <param name="schemaName">Name of the schema to switch to</param>
    /// <returns>SQL query string to execute</returns>
    string GetUseSchemaQuery(string schemaName);

    /// <summary>
    /// Gets the SQL query to check if an object exists and drop it if it does.
    /// Used for cleanup operations and preparing environments for fresh deployments.
    /// </summary>
    /// <param name="objectType">Type of the object to drop</param>
    /// <param name="objectName">Name of the object to drop</param>
    /// <param name="selectedDatabase">Database where the object is located</param>
    /// <param name="argTypes">Argument types of the object's CURRENT signature. Empty
    /// for non-callable objects or when the caller doesn't care which overload gets
    /// dropped. SQL Server's query provider currently ignores this parameter.</param>
    /// <returns>SQL query string to execute</returns>
    string GetDropIfExistsQuery(TopLevelObjectType objectType, string objectName, string selectedDatabase, IReadOnlyList<string>? argTypes = null);
}
