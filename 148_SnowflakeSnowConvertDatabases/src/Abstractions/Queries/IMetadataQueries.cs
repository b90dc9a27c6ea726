using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Core.Queries;

namespace Snowflake.SnowConvert.Databases.Abstractions.Queries;

/// <summary>
/// Interface for database-specific metadata queries.
/// Each database type must implement this interface with its own SQL dialect.
/// </summary>
public interface IMetadataQueries
{
    /// <summary>
    /// Gets the set of object types supported by the database metadata query.
    /// </summary>
    IReadOnlySet<TopLevelObjectType> SupportedObjectTypes { get; }

    /// <summary>
    /// Generates a query to extract all databases from the system catalog.
    /// Note: Schema filters are intentionally not supported at the database level because
    /// databases and schemas exist in independent catalog hierarchies — a database does not
    /// contain schemas in any platform we target, so filtering would produce unpredictable results.
    /// </summary>
    /// <param name="databaseFilters">List of database name filters.</param>
    /// <returns>SQL query to retrieve all databases.</returns>
    ParameterizedQuery GetDatabasesQuery(List<string>? databaseFilters = null);

    /// <summary>
    /// Generates a query to extract databases with dynamic filtering.
    /// </summary>
    /// <param name="databaseFilterCriteria">Database filter criteria (e.g., 'db1', 'db2' or '%dev%' for LIKE clauses).</param>
    /// <returns>SQL query to retrieve databases matching the filter criteria.</returns>
    ParameterizedQuery GetDatabasesWithFilteringQuery(string databaseFilterCriteria);

    /// <summary>
    /// Generates a query to extract all schemas from the system catalog.
    /// </summary>
    /// <param name="databaseFilters">List of database name filters.</param>
    /// <returns>SQL query to retrieve all schemas.</returns>
    ParameterizedQuery GetSchemasQuery(List<string>? databaseFilters = null);

    /// <summary>
    /// Generates a query to extract all tables from the system catalog.
    /// </summary>
    /// <param name="schemaFilters">List of schema name filters.</param>
    /// <returns>SQL query to retrieve all tables.</returns>
    ParameterizedQuery GetTablesQuery(List<string>? schemaFilters = null);

    /// <summary>
    /// Generates a query to extract all external tables from the system catalog.
    /// </summary>
    /// <param name="schemaFilters">List of schema name filters.</param>
    /// <returns>SQL query to retrieve all external tables.</returns>
    ParameterizedQuery GetExternalTablesQuery(List<string>? schemaFilters = null)
        => throw new NotSupportedException("External table metadata extraction not supported for this database");

    /// <summary>
    /// Generates a query to extract all views from the system catalog.
    /// </summary>
    /// <param name="schemaFilters">List of schema name filters.</param>
    /// <returns>SQL query to retrieve all views.</returns>
    ParameterizedQuery GetViewsQuery(List<string>? schemaFilters = null);

    /// <summary>
    /// Generates a query to extract all materialized views from the system catalog.
    /// </summary>
    /// <param name="schemaFilters">List of schema name filters.</param>
    /// <returns>SQL query to retrieve all materialized views.</returns>
    ParameterizedQuery GetMaterializedViewsQuery(List<string>? schemaFilters = null);

    /// <summary>
    /// Generates a query to extract all stored procedures from the system catalog.
    /// </summary>
    /// <param name="schemaFilters">List of schema name filters.</param>
    /// <returns>SQL query to retrieve all stored procedures.</returns>
    ParameterizedQuery GetProceduresQuery(List<string>? schemaFilters = null);

    /// <summary>
    /// Generates a query to extract all external data sources from the system catalog.
    /// </summary>
    /// <param name="schemaFilters">List of schema name filters.</param>
    /// <returns>SQL query to retrieve all external data sources.</returns>
    ParameterizedQuery GetExternalDataSourcesQuery(List<string>? schemaFilters = null)
        => throw new NotSupportedException("External data source metadata extraction not supported for this database");

    /// <summary>
    /// Generates a query to extract all file formats from the system catalog.
    /// </summary>
    /// <param name="schemaFilters">List of schema name filters.</param>
    /// <returns>SQL query to retrieve all file formats.</returns>
    ParameterizedQuery GetFileFormatsQuery(List<string>? schemaFilters = null)
        => throw new NotSupportedException("File format metadata extraction not supported for this database");

    /// <summary>
    /// Generates a query to extract all stages from the system catalog.
    /// </summary>
    /// <param name="schemaFilters">List of schema name filters.</param>
    /// <param name="databaseFilters">List of database name filters.</param>
    /// <returns>SQL query to retrieve all stages.</returns>
    ParameterizedQuery GetStagesQuery(List<string>? schemaFilters = null, List<string>? databaseFilters = null);

    /// <summary>
    /// Generates a query to extract all functions from the system catalog.
    /// </summary>
    /// <param name="schemaFilters">List of schema name filters.</param>
    /// <returns>SQL query to retrieve all functions.</returns>
    ParameterizedQuery GetFunctionsQuery(List<string>? schemaFilters = null);

    /// <summary>
    /// Generates a query to extract all sequences from the system catalog.
    /// </summary>
    /// <param name="schemaFilters">List of schema name filters.</param>
    /// <returns>SQL query to retrieve all sequences.</returns>
    ParameterizedQuery GetSequencesQuery(List<string>? schemaFilters = null);

    /// <summary>
    /// Generates a query to extract all table types from the system catalog.
    /// </summary>
    /// <param name="schemaFilters">List of schema name filters.</param>
    /// <returns>SQL query to retrieve all table types.</returns>
    ParameterizedQuery GetTableTypesQuery(List<string>? schemaFilters = null);

    /// <summary>
    /// Generates a query to extract all alias types from the system catalog.
    /// </summary>
    /// <param name="schemaFilters">List of schema name filters.</param>
    /// <returns>SQL query to retrieve all alias types.</returns>
    ParameterizedQuery GetAliasTypesQuery(List<string>? schemaFilters = null);

    /// <summary>
    /// Generates a query to extract all triggers from the system catalog.
    /// </summary>
    /// <param name="schemaFilters">List of schema name filters.</param>
    /// <returns>SQL query to retrieve all triggers.</returns>
    ParameterizedQuery GetTriggersQuery(List<string>? schemaFilters = null);

    /// <summary>
    /// Generates a query to extract all macros from the system catalog.
    /// </summary>
    /// <param name="schemaFilters">List of schema name filters.</param>
    /// <returns>SQL query to retrieve all macros.</returns>
    ParameterizedQuery GetMacrosQuery(List<string>? schemaFilters = null);

    /// <summary>
    /// Generates a query to extract all packages from the system catalog.
    /// </summary>
    /// <param name="schemaFilters">List of schema name filters.</param>
    /// <returns>SQL query to retrieve all packages.</returns>
    ParameterizedQuery GetPackagesQuery(List<string>? schemaFilters = null);

    /// <summary>
    /// Generates a query to extract all synonyms from the system catalog.
    /// </summary>
    /// <param name="schemaFilters">List of schema name filters.</param>
    /// <returns>SQL query to retrieve all synonyms.</returns>
    ParameterizedQuery GetSynonymsQuery(List<string>? schemaFilters = null);

    /// <summary>
    /// Generates a query to extract all user-defined types from the system catalog.
    /// </summary>
    /// <param name="schemaFilters">List of schema name filters.</param>
    /// <returns>SQL query to retrieve all user-defined types.</returns>
    ParameterizedQuery GetUserTypesQuery(List<string>? schemaFilters = null);

    /// <summary>
    /// Generates a query to extract all join indexes from the system catalog.
    /// </summary>
    /// <param name="schemaFilters">List of schema name filters.</param>
    /// <returns>SQL query to retrieve all join indexes.</returns>
    ParameterizedQuery GetJoinIndexesQuery(List<string>? schemaFilters = null);
}
