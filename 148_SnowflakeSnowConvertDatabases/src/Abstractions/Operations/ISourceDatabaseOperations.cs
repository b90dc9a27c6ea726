using System.Collections.Generic;

namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Establishes connections to source databases and provides access to database operations.
/// This class serves as the main entry point for all source database interactions including:
/// - Metadata operations (table/column discovery)
/// - Object definition operations (DDL extraction)
/// - Query execution operations
/// </summary>
public interface ISourceDatabaseOperations : IDatabaseOperations
{
    /// <summary>
    /// Gets the metadata operations handler for querying database structure information.
    /// Used to discover tables, columns, and their properties in the database.
    /// </summary>
    /// <returns>IMetadataOperations implementation for source database</returns>
    IMetadataOperations Metadata { get; }

    /// <summary>
    /// Gets the ETL/migration operations handler for data movement and transformation tasks.
    /// </summary>
    IDataMigrationOperations DataMigration { get; }

    /// <summary>
    /// Gets the object definition operations handler for extracting DDL from database objects.
    /// </summary>
    /// <returns>IObjectDefinitionOperations implementation for source database</returns>
    IObjectDefinitionOperations ObjectDefinitions { get; }

    /// <summary>
    /// Gets the deployment operations handler for deploying objects and managing database context.
    /// Only needed for testing scenarios.
    /// </summary>
    IDeploymentOperations Deployment { get; }
    /// <summary>
    /// Executes a SQL query without any parameters and returns the result set.
    /// Used for general-purpose read-only queries.
    /// </summary>
    /// <param name="query">SQL query to execute (SELECT statements)</param>
    /// <returns>Complete result set as a list of dictionaries, where each dictionary represents a row</returns>
    Task<List<Dictionary<string, object>>> ExecuteQueryAsync(string query);
    /// <summary>
    /// Executes a SQL query with named parameters using database-specific parameter syntax.
    /// Handles provider-specific parameter conversion (e.g., SqlDialectUtils.PARAMNAME_FUNCTION() for SQL Server) internally.
    /// </summary>
    /// <param name="query">Base query template with parameters</param>
    /// <param name="parameters">Parameter dictionary where key is parameter name and value is parameter value</param>
    /// <returns>Complete result set as a list of dictionaries, where each dictionary represents a row</returns>
    Task<List<Dictionary<string, object>>> ExecuteQueryAsync(string query, Dictionary<string, object> parameters);
}
