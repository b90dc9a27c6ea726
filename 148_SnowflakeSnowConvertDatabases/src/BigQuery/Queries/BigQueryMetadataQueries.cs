/*
 * Builds the SQL that lists BigQuery schemas, tables, views, materialized views, procedures and
 * functions for metadata extraction. Every other object kind gets empty SQL. The listing queries
 * name their source with placeholder tokens such as __BQ_INFO_SCHEMA_TABLES__, which
 * BigQuerySqlScope.ApplyInformationSchemaScope swaps for quoted INFORMATION_SCHEMA paths. Each
 * builder starts a fresh parameter dictionary and appends an optional IN filter that writes into
 * that dictionary. It returns the SQL and the dictionary together as one ParameterizedQuery.
 */
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Queries;
using System.Collections.Frozen;

namespace Snowflake.SnowConvert.Databases.BigQuery.Queries;

/// <summary>
/// BigQuery metadata query provider with token replacement
/// </summary>
public class BigQueryMetadataQueries : IMetadataQueries
{
    /// <summary>
    /// Holds six kinds. Database is not among them, which matches the empty SQL that
    /// GetDatabasesQuery returns.
    /// </summary>
    public IReadOnlySet<TopLevelObjectType> SupportedObjectTypes { get; } =
        new[] {
            TopLevelObjectType.Schema,
            TopLevelObjectType.Table,
            TopLevelObjectType.View,
            TopLevelObjectType.MaterializedView,
            TopLevelObjectType.Procedure,
            TopLevelObjectType.Function
        }.ToFrozenSet();

    public ParameterizedQuery GetDatabasesQuery(List<string>? databaseFilters = null)
        => ParameterizedQuery.FromRawSql(string.Empty);

    public ParameterizedQuery GetSchemasQuery(List<string>? databaseFilters = null)
    {
        var parameters = new Dictionary<string, object>();
        // The SCHEMATA token always resolves to the region-level view. So this lists every dataset
        // in that region of the project, minus information_schema.
        var query = @"SELECT
    schema_name AS name,
    catalog_name AS objex_parentdatabase
FROM __BQ_INFO_SCHEMA_SCHEMATA__
WHERE schema_name NOT IN ('information_schema')";

        // A null or empty filter list leaves the query unfiltered, so every schema is listed.
        if (databaseFilters != null && databaseFilters.Count > 0)
        {
            // The same dictionary is passed in and later returned with the query, so whatever the
            // IN clause refers to travels with the SQL.
            var inClause = QueryUtils.CreateInClause("DBEX_databaseName", databaseFilters, parameters);
            // The leading newline and two-space indent line up with the literal's other AND lines,
            // for example "\n  AND catalog_name " followed by the IN clause.
            query += $"\n  AND catalog_name {inClause}";
        }

        return new ParameterizedQuery(query, parameters);
    }

    public ParameterizedQuery GetTablesQuery(List<string>? schemaFilters = null)
    {
        var parameters = new Dictionary<string, object>();
        // Tables cover both BASE TABLE and EXTERNAL rows, while views and materialized views are
        // listed by their own queries below.
        var query = @"SELECT
    table_name AS name,
    table_catalog AS objex_parentdatabase,
    table_schema AS objex_parentschema
FROM __BQ_INFO_SCHEMA_TABLES__
WHERE table_type IN ('BASE TABLE', 'EXTERNAL')
  AND table_schema NOT IN ('information_schema')";

        // Uses the default column table_schema, which is unqualified because this query has no
        // table alias.
        AppendSchemaFilter(ref query, schemaFilters, parameters);

        return new ParameterizedQuery(query, parameters);
    }

    public ParameterizedQuery GetViewsQuery(List<string>? schemaFilters = null)
    {
        var parameters = new Dictionary<string, object>();
        var query = @"SELECT
    table_name AS name,
    table_catalog AS objex_parentdatabase,
    table_schema AS objex_parentschema
FROM __BQ_INFO_SCHEMA_TABLES__
WHERE table_type = 'VIEW'
  AND table_schema NOT IN ('information_schema')";

        AppendSchemaFilter(ref query, schemaFilters, parameters);

        return new ParameterizedQuery(query, parameters);
    }

    public ParameterizedQuery GetMaterializedViewsQuery(List<string>? schemaFilters = null)
    {
        var parameters = new Dictionary<string, object>();
        var query = @"SELECT
    table_name AS name,
    table_catalog AS objex_parentdatabase,
    table_schema AS objex_parentschema
FROM __BQ_INFO_SCHEMA_TABLES__
WHERE table_type = 'MATERIALIZED VIEW'
  AND table_schema NOT IN ('information_schema')";

        AppendSchemaFilter(ref query, schemaFilters, parameters);

        return new ParameterizedQuery(query, parameters);
    }

    /// <summary>
    /// Procedures and functions split on one condition, so every routine row falls into exactly one
    /// of the two lists.
    /// </summary>
    public ParameterizedQuery GetProceduresQuery(List<string>? schemaFilters = null)
        => GetRoutinesQuery(schemaFilters, "routine_type = 'PROCEDURE'");

    public ParameterizedQuery GetFunctionsQuery(List<string>? schemaFilters = null)
        => GetRoutinesQuery(schemaFilters, "routine_type != 'PROCEDURE'");

    /// <summary>
    /// routineTypeFilter is pasted into the SQL text, not bound as a parameter. Its only callers
    /// pass fixed literals.
    /// </summary>
    private static ParameterizedQuery GetRoutinesQuery(List<string>? schemaFilters, string routineTypeFilter)
    {
        var parameters = new Dictionary<string, object>();
        // The parameters column is a constant empty string, so each row has that column without
        // any parameter lookup.
        var query = $@"SELECT
    r.routine_name AS name,
    '' AS parameters,
    r.routine_catalog AS objex_parentdatabase,
    r.routine_schema AS objex_parentschema
FROM __BQ_INFO_SCHEMA_ROUTINES__ r
WHERE {routineTypeFilter}
  AND r.routine_schema NOT IN ('information_schema')";

        // The column is passed explicitly because the routines query aliases its source as r.
        AppendSchemaFilter(ref query, schemaFilters, parameters, "r.routine_schema");

        return new ParameterizedQuery(query, parameters);
    }

    /// <summary>
    /// Object kinds outside SupportedObjectTypes have no listing query here: empty SQL gives an
    /// empty result without a round trip.
    /// </summary>
    public ParameterizedQuery GetDatabasesWithFilteringQuery(string databaseFilterCriteria)
        => ParameterizedQuery.FromRawSql(string.Empty);

    /// <summary>
    /// Stages, sequences, table types, alias types, triggers, macros, packages, synonyms, user
    /// types and join indexes all get the same empty SQL. None of them is in SupportedObjectTypes.
    /// </summary>
    public ParameterizedQuery GetStagesQuery(List<string>? schemaFilters = null, List<string>? databaseFilters = null)
        => ParameterizedQuery.FromRawSql(string.Empty);

    public ParameterizedQuery GetSequencesQuery(List<string>? schemaFilters = null)
        => ParameterizedQuery.FromRawSql(string.Empty);

    public ParameterizedQuery GetTableTypesQuery(List<string>? schemaFilters = null)
        => ParameterizedQuery.FromRawSql(string.Empty);

    public ParameterizedQuery GetAliasTypesQuery(List<string>? schemaFilters = null)
        => ParameterizedQuery.FromRawSql(string.Empty);

    public ParameterizedQuery GetTriggersQuery(List<string>? schemaFilters = null)
        => ParameterizedQuery.FromRawSql(string.Empty);

    public ParameterizedQuery GetMacrosQuery(List<string>? schemaFilters = null)
        => ParameterizedQuery.FromRawSql(string.Empty);

    public ParameterizedQuery GetPackagesQuery(List<string>? schemaFilters = null)
        => ParameterizedQuery.FromRawSql(string.Empty);

    public ParameterizedQuery GetSynonymsQuery(List<string>? schemaFilters = null)
        => ParameterizedQuery.FromRawSql(string.Empty);

    public ParameterizedQuery GetUserTypesQuery(List<string>? schemaFilters = null)
        => ParameterizedQuery.FromRawSql(string.Empty);

    public ParameterizedQuery GetJoinIndexesQuery(List<string>? schemaFilters = null)
        => ParameterizedQuery.FromRawSql(string.Empty);

    #region Helper Methods

    /// <summary>
    /// Appends a schema filter clause to the query.
    /// </summary>
    private static void AppendSchemaFilter(ref string query, List<string>? schemaFilters, Dictionary<string, object> parameters, string columnName = "table_schema")
    {
        // Null and empty lists are treated alike: the query is returned unchanged.
        if (schemaFilters != null && schemaFilters.Count > 0)
        {
            var inClause = QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters);
            // For example, filters ["a", "b"] append "\n  AND table_schema " plus the clause that
            // CreateInClause returns.
            query += $"\n  AND {columnName} {inClause}";
        }
    }

    #endregion
}
