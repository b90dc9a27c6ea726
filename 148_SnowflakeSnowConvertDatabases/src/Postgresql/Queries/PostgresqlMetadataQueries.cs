/*
 * Builds the PostgreSQL catalog queries that list databases, schemas, tables, views, materialized
 * views, procedures and functions, each returned as a ParameterizedQuery for a caller to run. The
 * object queries read pg_class or pg_proc joined to pg_namespace and drop the pg_catalog,
 * pg_toast, information_schema and temporary schemas. Each row reports the object name through
 * QUOTE_IDENT alongside current_database() and the raw schema name. An optional list of names
 * becomes an IN clause whose values go into the same parameters dictionary that is returned with
 * the text. Object kinds with no query here throw NotSupportedException, and SupportedObjectTypes
 * lists the seven kinds that have one.
 */
using System.Collections.Frozen;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Queries;

namespace Snowflake.SnowConvert.Databases.Postgresql.Queries;

public class PostgresqlMetadataQueries : IMetadataQueries
{
    /// <summary>
    /// Lists non-template databases other than postgres; a null or empty filter list adds no name
    /// condition, so every such database is returned.
    /// </summary>
    public ParameterizedQuery GetDatabasesQuery(List<string>? databaseFilters = null)
    {
        var parameters = new Dictionary<string, object?>();
        // QUOTE_IDENT double-quotes names that need it, such as mixed case or spaces, while the
        // filter below compares against the raw datname.
        var query = @"SELECT
    QUOTE_IDENT(datname) AS name
FROM pg_database
WHERE datistemplate = false
  AND datname <> 'postgres'";

        if (databaseFilters != null && databaseFilters.Count > 0)
        {
            // The helper is handed the parameters dictionary, so the filter values travel as
            // parameters named from the DBEX_databaseName prefix instead of being written into the
            // SQL text.
            query += $"\n  AND datname {QueryUtils.CreateInClause("DBEX_databaseName", databaseFilters, parameters)}";
        }

        // The terminator is added only after the optional filter, so it closes the statement
        // whether or not the clause was appended.
        query += ";";
        return new ParameterizedQuery(query, parameters);
    }

    /// <summary>
    /// Ignores databaseFilters: it sees only the schemas of the connected database, tags them with
    /// current_database(), and carries no parameters.
    /// </summary>
    public ParameterizedQuery GetSchemasQuery(List<string>? databaseFilters = null)
    {
        var query = @"SELECT
    QUOTE_IDENT(nspname) AS name,
    current_database() AS objex_parentdatabase
FROM pg_namespace
WHERE nspname NOT IN ('pg_catalog', 'pg_toast', 'information_schema')
  AND nspname NOT LIKE 'pg_temp_%'
  AND nspname NOT LIKE 'pg_toast_temp_%';";

        return ParameterizedQuery.FromRawSql(query);
    }

    /// <summary>
    /// relkind 'r' picks ordinary tables, and relispartition = false keeps individual partitions of
    /// a partitioned table out of the list.
    /// </summary>
    public ParameterizedQuery GetTablesQuery(List<string>? schemaFilters = null)
    {
        var parameters = new Dictionary<string, object?>();
        var query = @"SELECT
    QUOTE_IDENT(c.relname) AS name,
    current_database() AS objex_parentdatabase,
    n.nspname AS objex_parentschema
FROM pg_class c
JOIN pg_namespace n ON c.relnamespace = n.oid
WHERE c.relkind = 'r'
  AND c.relispartition = false
  AND n.nspname NOT IN ('pg_catalog', 'pg_toast', 'information_schema')
  AND n.nspname NOT LIKE 'pg_temp_%'
  AND n.nspname NOT LIKE 'pg_toast_temp_%'";

        // The schema filter matches raw nspname values, so entries are compared as unquoted names
        // with exact case.
        if (schemaFilters != null && schemaFilters.Count > 0)
        {
            query += $"\n  AND n.nspname {QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters)}";
        }

        query += ";";
        return new ParameterizedQuery(query, parameters);
    }

    /// <summary>
    /// Same shape as GetTablesQuery, but relkind 'v' selects plain views and there is no partition
    /// check.
    /// </summary>
    public ParameterizedQuery GetViewsQuery(List<string>? schemaFilters = null)
    {
        var parameters = new Dictionary<string, object?>();
        var query = @"SELECT
    QUOTE_IDENT(c.relname) AS name,
    current_database() AS objex_parentdatabase,
    n.nspname AS objex_parentschema
FROM pg_class c
JOIN pg_namespace n ON c.relnamespace = n.oid
WHERE c.relkind = 'v'
  AND n.nspname NOT IN ('pg_catalog', 'pg_toast', 'information_schema')
  AND n.nspname NOT LIKE 'pg_temp_%'
  AND n.nspname NOT LIKE 'pg_toast_temp_%'";

        if (schemaFilters != null && schemaFilters.Count > 0)
        {
            query += $"\n  AND n.nspname {QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters)}";
        }

        query += ";";
        return new ParameterizedQuery(query, parameters);
    }

    /// <summary>
    /// relkind 'm' selects materialized views; filtering works as in the table and view queries.
    /// </summary>
    public ParameterizedQuery GetMaterializedViewsQuery(List<string>? schemaFilters = null)
    {
        var parameters = new Dictionary<string, object?>();
        var query = @"SELECT
    QUOTE_IDENT(c.relname) AS name,
    current_database() AS objex_parentdatabase,
    n.nspname AS objex_parentschema
FROM pg_class c
JOIN pg_namespace n ON c.relnamespace = n.oid
WHERE c.relkind = 'm'
  AND n.nspname NOT IN ('pg_catalog', 'pg_toast', 'information_schema')
  AND n.nspname NOT LIKE 'pg_temp_%'
  AND n.nspname NOT LIKE 'pg_toast_temp_%'";

        if (schemaFilters != null && schemaFilters.Count > 0)
        {
            query += $"\n  AND n.nspname {QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters)}";
        }

        query += ";";
        return new ParameterizedQuery(query, parameters);
    }

    public ParameterizedQuery GetProceduresQuery(List<string>? schemaFilters = null)
    {
        return GetRoutinesQuery("p", schemaFilters);
    }

    public ParameterizedQuery GetFunctionsQuery(List<string>? schemaFilters = null)
    {
        return GetRoutinesQuery("f", schemaFilters);
    }

    /// <summary>
    /// Procedures (prokind 'p') and functions (prokind 'f'); aggregates and window
    /// functions are excluded.
    /// </summary>
    private static ParameterizedQuery GetRoutinesQuery(string prokind, List<string>? schemaFilters)
    {
        var parameters = new Dictionary<string, object?>();
        // prokind is written into the SQL text rather than passed as a parameter, and its only
        // callers pass the literals "p" and "f". The parameters column turns oidvectortypes output
        // such as "integer, text" into "INTEGER,TEXT".
        var query = $@"SELECT
    QUOTE_IDENT(p.proname) AS name,
    REPLACE(UPPER(pg_catalog.oidvectortypes(p.proargtypes)), ', ', ',') AS parameters,
    current_database() AS objex_parentdatabase,
    n.nspname AS objex_parentschema
FROM pg_proc p
JOIN pg_catalog.pg_namespace n ON n.oid = p.pronamespace
WHERE p.prokind = '{prokind}'
  AND n.nspname NOT IN ('pg_catalog', 'pg_toast', 'information_schema')
  AND n.nspname NOT LIKE 'pg_temp_%'
  AND n.nspname NOT LIKE 'pg_toast_temp_%'";

        if (schemaFilters != null && schemaFilters.Count > 0)
        {
            query += $"\n  AND n.nspname {QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters)}";
        }

        query += ";";
        return new ParameterizedQuery(query, parameters);
    }

    /// <summary>
    /// The remaining query kinds have no PostgreSQL query and throw NotSupportedException as soon
    /// as they are requested.
    /// </summary>
    public ParameterizedQuery GetStagesQuery(List<string>? schemaFilters = null, List<string>? databaseFilters = null)
        => throw new NotSupportedException();

    public ParameterizedQuery GetSequencesQuery(List<string>? schemaFilters = null)
        => throw new NotSupportedException();

    public ParameterizedQuery GetTableTypesQuery(List<string>? schemaFilters = null)
        => throw new NotSupportedException();

    public ParameterizedQuery GetAliasTypesQuery(List<string>? schemaFilters = null)
        => throw new NotSupportedException();

    public ParameterizedQuery GetTriggersQuery(List<string>? schemaFilters = null)
        => throw new NotSupportedException();

    public ParameterizedQuery GetDatabasesWithFilteringQuery(string databaseFilterCriteria)
        => throw new NotSupportedException();

    public ParameterizedQuery GetPackagesQuery(List<string>? schemaFilters = null)
        => throw new NotSupportedException();

    public ParameterizedQuery GetSynonymsQuery(List<string>? schemaFilters = null)
        => throw new NotSupportedException();

    public ParameterizedQuery GetUserTypesQuery(List<string>? schemaFilters = null)
        => throw new NotSupportedException();

    public ParameterizedQuery GetMacrosQuery(List<string>? schemaFilters = null)
        => throw new NotSupportedException();

    public ParameterizedQuery GetJoinIndexesQuery(List<string>? schemaFilters = null)
        => throw new NotSupportedException();

    /// <summary>
    /// Frozen once at construction, it names exactly the seven kinds whose query methods above
    /// return SQL instead of throwing.
    /// </summary>
    public IReadOnlySet<TopLevelObjectType> SupportedObjectTypes { get; } = new[]
    {
        TopLevelObjectType.Database,
        TopLevelObjectType.Schema,
        TopLevelObjectType.Table,
        TopLevelObjectType.View,
        TopLevelObjectType.MaterializedView,
        TopLevelObjectType.Procedure,
        TopLevelObjectType.Function
    }.ToFrozenSet();
}
