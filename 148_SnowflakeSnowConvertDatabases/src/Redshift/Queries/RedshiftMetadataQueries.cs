/*
 * Builds the parameterized SQL that lists Redshift databases, schemas, tables, views, materialized
 * views, procedures and functions. Each query returns a name column, plus objex_parentdatabase
 * and, below schema level, objex_parentschema. Each builder starts from a fixed SELECT. It can
 * then append an IN clause from QueryUtils.CreateInClause, which writes into the same parameters
 * dictionary that is later wrapped in the ParameterizedQuery. The semicolon goes on last. The
 * schema exclusion reuses RedshiftCatalogQueries.ExcludedSchemaInList, so these listings and the
 * catalog counts skip the same system schemas.
 */
using System.Collections.Frozen;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Queries;

namespace Snowflake.SnowConvert.Databases.Redshift.Queries;

public class RedshiftMetadataQueries : IMetadataQueries
{
    public ParameterizedQuery GetDatabasesQuery(List<string>? databaseFilters = null)
    {
        // Without filters this stays empty, and the query is sent with no parameters.
        var parameters = new Dictionary<string, object>();

        // QUOTE_IDENT returns each name in identifier form, quoted where Redshift requires it, so
        // the name can be spliced into later statements.
        var sql = $"""
                   SELECT
                      QUOTE_IDENT(datname) AS name
                   FROM
                      pg_database
                   """;

        // A null or empty filter list adds no WHERE clause, so every row of pg_database is
        // returned.
        if (databaseFilters is { Count: > 0 })
        {
            // The blank first line of this raw string makes the appended text start with a
            // newline, which keeps it apart from "pg_database".
            sql += $"""

                    WHERE datname {QueryUtils.CreateInClause("DBEX_databaseName", databaseFilters, parameters)}
                    """;
        }

        // The terminator is added only after the optional filter, so it always ends the statement.
        sql += ";";
        return new ParameterizedQuery(sql, parameters);
    }
    /// <summary>
    /// The SQL is fixed text with no parameters, and the exclusion list is spliced in as literal
    /// values.
    /// </summary>
    public ParameterizedQuery GetSchemasQuery(List<string>? databaseFilters = null) =>
        ParameterizedQuery.FromRawSql($"""
            SELECT
               QUOTE_IDENT(schema_name) AS name,
               database_name AS objex_parentdatabase
            FROM svv_all_schemas
            WHERE schema_name NOT IN ({RedshiftCatalogQueries.ExcludedSchemaInList});
            """);

    public ParameterizedQuery GetTablesQuery(List<string>? schemaFilters = null)
    {
        var parameters = new Dictionary<string, object>();

        // Exclude views: information_schema.tables lists them too.
        var query = $"""
            SELECT
                QUOTE_IDENT(table_name) AS name,
                table_catalog AS objex_parentdatabase,
                table_schema AS objex_parentschema
            FROM
                information_schema.tables
            WHERE
                table_schema NOT IN ({RedshiftCatalogQueries.ExcludedSchemaInList})
                AND table_type != 'VIEW'
            """;

        // AND is correct here because the base query already has a WHERE. The filter values are
        // bound under names built from the "SHEX_schemaName" prefix.
        if (schemaFilters is not null && schemaFilters.Count > 0)
        {
            query += $"""

                    AND table_schema {QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters)}
                """;
        }

        query += ";";
        return new ParameterizedQuery(query, parameters);
    }

    /// <summary>
    /// The LEFT JOIN with "m.schema_name IS NULL" is an anti-join. It drops any pg_views row whose
    /// schema and name also appear in svv_mv_info, so materialized views are listed only by
    /// GetMaterializedViewsQuery.
    /// </summary>
    public ParameterizedQuery GetViewsQuery(List<string>? schemaFilters = null)
    {
        var parameters = new Dictionary<string, object>();

        var query = $"""
                     SELECT
                         QUOTE_IDENT(TRIM(v.viewname)) AS name,
                         current_database() AS objex_parentdatabase,
                         TRIM(v.schemaname) AS objex_parentschema
                     FROM
                         pg_views v
                     LEFT JOIN
                         svv_mv_info m
                         ON v.schemaname = m.schema_name
                         AND v.viewname  = m.name
                     WHERE
                         v.schemaname NOT IN ({RedshiftCatalogQueries.ExcludedSchemaInList})
                         AND m.schema_name IS NULL
                     """;

        if (schemaFilters is not null && schemaFilters.Count > 0)
        {
            query += $"""

                   AND v.schemaname {QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters)}
                """;
        }

        query += ";";
        return new ParameterizedQuery(query, parameters);
    }

    /// <summary>
    /// The base query has no WHERE, so the schema filter opens one itself, unlike the other
    /// builders that append with AND.
    /// </summary>
    public ParameterizedQuery GetMaterializedViewsQuery(List<string>? schemaFilters = null)
    {
        var parameters = new Dictionary<string, object>();

        var query = $"""
                     SELECT 
                       QUOTE_IDENT(TRIM(name)) AS name,
                       TRIM(schema_name) AS objex_parentschema,
                       TRIM(database_name) AS objex_parentdatabase
                     FROM svv_mv_info
                     """;

        if (schemaFilters is not null && schemaFilters.Count > 0)
        {
            query += $"""

                    WHERE schema_name {QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters)}
                    """;
        }

        query += ";";
        return new ParameterizedQuery(query, parameters);
    }

    /// <summary>
    /// The "p" passed here selects pg_proc_info rows whose prokind is 'p'.
    /// </summary>
    public ParameterizedQuery GetProceduresQuery(List<string>? schemaFilters = null) =>
        GetRoutinesQuery("p", schemaFilters);

    /// <summary>
    /// The "f" passed here selects rows whose prokind is 'f'. Otherwise this is the same query as
    /// for procedures.
    /// </summary>
    public ParameterizedQuery GetFunctionsQuery(List<string>? schemaFilters = null) =>
        GetRoutinesQuery("f", schemaFilters);

    /// <summary>
    /// prokind is spliced directly into a string literal rather than bound as a parameter, so only
    /// the fixed codes from the two wrappers above should be passed.
    /// </summary>
    private static ParameterizedQuery GetRoutinesQuery(string prokind, List<string>? schemaFilters)
    {
        var parameters = new Dictionary<string, object>();

        // The parameters column joins the argument types in upper case with the spaces removed.
        // For example, "integer, character varying" becomes "INTEGER,CHARACTER VARYING", a compact
        // signature key for each overload.
        var query = $"""
                     SELECT
                         QUOTE_IDENT(proname) As name,
                         REPLACE(UPPER(oidvectortypes(proargtypes)), ', ', ',') As parameters,
                         current_database()    As objex_parentdatabase,
                         n.nspname             As objex_parentschema
                     FROM pg_proc_info pi
                         JOIN pg_catalog.pg_namespace AS n on n.oid = pi.pronamespace
                     WHERE
                         n.nspname NOT IN ({RedshiftCatalogQueries.ExcludedSchemaInList})
                         AND pi.prokind = '{prokind}'
                     """;

        if (schemaFilters is not null && schemaFilters.Count > 0)
        {
            query += $"""

                   AND n.nspname {QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters)}
                """;
        }

        query += ";";
        return new ParameterizedQuery(query, parameters);
    }

    public ParameterizedQuery GetStagesQuery(List<string>? schemaFilters = null, List<string>? databaseFilters = null) =>
        throw new NotImplementedException();

    public ParameterizedQuery GetSequencesQuery(List<string>? schemaFilters = null) =>
        throw new NotImplementedException();

    public ParameterizedQuery GetTableTypesQuery(List<string>? schemaFilters = null) =>
        throw new NotImplementedException();

    public ParameterizedQuery GetAliasTypesQuery(List<string>? schemaFilters = null) =>
        throw new NotImplementedException();

    public ParameterizedQuery GetTriggersQuery(List<string>? schemaFilters = null) =>
        throw new NotImplementedException();

    public ParameterizedQuery GetDatabasesWithFilteringQuery(string databaseFilterCriteria) =>
        throw new NotImplementedException();

    public ParameterizedQuery GetPackagesQuery(List<string>? schemaFilters = null) =>
        throw new NotImplementedException();

    public ParameterizedQuery GetSynonymsQuery(List<string>? schemaFilters = null) =>
        throw new NotImplementedException();

    public ParameterizedQuery GetUserTypesQuery(List<string>? schemaFilters = null) =>
        throw new NotImplementedException();

    public ParameterizedQuery GetMacrosQuery(List<string>? schemaFilters = null) =>
        throw new NotImplementedException();

    public ParameterizedQuery GetJoinIndexesQuery(List<string>? schemaFilters = null) =>
        throw new NotImplementedException();

    /// <summary>
    /// The set is built once per instance as a FrozenSet, for fast read-only lookups of the seven
    /// object kinds that this class reports as supported.
    /// </summary>
    public IReadOnlySet<TopLevelObjectType> SupportedObjectTypes { get; } = new[] {
        TopLevelObjectType.Database, TopLevelObjectType.Schema, TopLevelObjectType.Table,
        TopLevelObjectType.View, TopLevelObjectType.MaterializedView,
        TopLevelObjectType.Procedure, TopLevelObjectType.Function
    }.ToFrozenSet();
}
