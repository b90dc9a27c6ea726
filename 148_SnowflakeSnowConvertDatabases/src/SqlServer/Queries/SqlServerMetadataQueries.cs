/*
 * Builds the SQL Server catalog queries that list databases, schemas, tables, views, procedures,
 * functions, sequences, table types, alias types and triggers for extraction. Most builders start
 * from a fixed SELECT, add an IN clause only when a filter list is non-empty, then an ORDER BY,
 * and wrap the text together with a new parameter dictionary in a ParameterizedQuery.
 * QueryUtils.CreateInClause writes the clause text and puts the filter values into that
 * dictionary, so caller-supplied names are bound rather than spliced into the SQL. Result columns
 * are aliased to name, objex_parentdatabase and objex_parentschema, and the routine queries add a
 * parameters column built with SqlServerQueryUtils.XmlPathConcat.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Queries;
using Snowflake.SnowConvert.Databases.SqlServer.Utils;

namespace Snowflake.SnowConvert.Databases.SqlServer.Queries
{
    /// <summary>
    /// No builder keeps state between calls; each one creates its own SQL string and parameter
    /// dictionary, and SupportedObjectTypes is a frozen set, so repeated calls on one instance do
    /// not affect each other.
    /// </summary>
    public class SqlServerMetadataQueries : IMetadataQueries
    {
        /// <summary>
        /// Only databases whose state_desc is ONLINE and whose names are not in the system list are
        /// returned. A null filter list and an empty one give the same result: no extra clause and
        /// no parameters.
        /// </summary>
        public ParameterizedQuery GetDatabasesQuery(List<string>? databaseFilters = null)
        {
            // Stays empty unless the filter branch below passes it to CreateInClause, which adds
            // the bound values.
            var parameters = new Dictionary<string, object>();

            // System databases to exclude
            var systemDatabases = new[] { "master", "tempdb", "model", "msdb", "Resource", "distribution", "Information_Schema" };

            // The WHERE is already in the base text, so every later condition is appended with
            // AND.
            var sql = @"SELECT  name as name 
FROM  sys.databases
WHERE  state_desc = 'ONLINE'";

            // The system names are fixed literals, so they are inlined instead of bound.
            sql += $"\nAND name NOT IN ({string.Join(", ", systemDatabases.Select(db => $"'{db}'"))})";

            // For filters such as Sales and HR, the clause and its parameter names come from
            // CreateInClause with the DBEX_databaseName prefix, and the two values end up in
            // parameters.
            if (databaseFilters != null && databaseFilters.Count > 0)
            {
                sql += "\nAND name " + QueryUtils.CreateInClause("DBEX_databaseName", databaseFilters, parameters);
            }

            // ORDER BY has to be appended last, after any filter clause, or the added AND would
            // follow it and the SQL would be invalid.
            sql += "\nORDER BY name;";
            return new ParameterizedQuery(sql, parameters);
        }

        /// <summary>
        /// INFORMATION_SCHEMA.SCHEMATA covers the database of the current connection, and its
        /// CATALOG_NAME column is reported as the parent database.
        /// </summary>
        public ParameterizedQuery GetSchemasQuery(List<string>? databaseFilters = null)
        {
            // Exclude built-in/system schemas to reduce noise
            var excluded = new[]
            {
                "guest", "INFORMATION_SCHEMA", "sys",
                "db_owner", "db_accessadmin", "db_securityadmin",
                "db_ddladmin", "db_backupoperator", "db_datareader",
                "db_datawriter", "db_denydatareader", "db_denydatawriter"
            };

            // The excluded names are inlined as quoted literals inside the NOT IN list, so this
            // query has no bound values.
            var baseQuery = $@"SELECT
SCHEMA_NAME as name,
CATALOG_NAME as objex_parentdatabase
FROM
INFORMATION_SCHEMA.SCHEMATA
WHERE
SCHEMA_NAME NOT IN ({string.Join(", ", excluded.Select(s => $"'{s}'"))})";

            // FromRawSql is used because no parameters were created.
            return ParameterizedQuery.FromRawSql(baseQuery + "\nORDER BY SCHEMA_NAME;");
        }

        /// <summary>
        /// INFORMATION_SCHEMA.TABLES lists both tables and views; TABLE_TYPE = 'BASE TABLE' keeps
        /// only tables, and views come from GetViewsQuery instead.
        /// </summary>
        public ParameterizedQuery GetTablesQuery(List<string>? schemaFilters = null)
        {
            var parameters = new Dictionary<string, object>();

            var sql = @"SELECT
  TABLE_NAME as name,
  TABLE_CATALOG as objex_parentdatabase,
  TABLE_SCHEMA as objex_parentschema
FROM
    INFORMATION_SCHEMA.TABLES
WHERE
    TABLE_TYPE = 'BASE TABLE'";

            // The schema filter matches TABLE_SCHEMA, and its values are bound under the
            // SHEX_schemaName prefix.
            if (schemaFilters != null && schemaFilters.Count > 0)
            {
                sql += "\n AND TABLE_SCHEMA " + QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters);
            }

            sql += "\nORDER BY TABLE_NAME;";

            return new ParameterizedQuery(sql, parameters);
        }

        /// <summary>
        /// The base text has no WHERE, so an optional schema filter has to start one.
        /// </summary>
        public ParameterizedQuery GetViewsQuery(List<string>? schemaFilters = null)
        {
            var parameters = new Dictionary<string, object>();

            var sql = @"SELECT
    TABLE_NAME as name,
    TABLE_CATALOG as objex_parentdatabase,
    TABLE_SCHEMA as objex_parentschema
FROM
    INFORMATION_SCHEMA.VIEWS";

            if (schemaFilters != null && schemaFilters.Count > 0)
            {
                // This filter uses WHERE rather than AND because it is the first condition in this
                // query.
                sql += "\nWHERE TABLE_SCHEMA " + QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters);
            }

            sql += "\nORDER BY TABLE_NAME;";

            return new ParameterizedQuery(sql, parameters);
        }

        public ParameterizedQuery GetMaterializedViewsQuery(List<string>? schemaFilters = null)
        {
            return ParameterizedQuery.FromRawSql("");
        }

        /// <summary>
        /// Returns one row per procedure, and its parameters column lists the parameter types in
        /// declaration order, joined by three pipes. For example, parameters declared as INT and
        /// dbo.OrderRows (a table type) give INT|||DBO.ORDERROWS. A procedure with no parameters
        /// gives an empty string through the COALESCE.
        /// </summary>
        public ParameterizedQuery GetProceduresQuery(List<string>? schemaFilters = null)
        {
            // Bound values for the optional schema filter collect here.
            var parameters = new Dictionary<string, object>();

            // Per-routine parameter types as an expression, upper-cased and '|||'-delimited;
            // table types are qualified with their schema. XmlPathConcat is used because
            // STRING_AGG is only available since SQL Server 2017.
            var rowParts = SqlServerQueryUtils.XmlPathConcat(
                @"CAST(
    UPPER(
        CASE
            WHEN t.is_table_type = 1
                THEN SCHEMA_NAME(t.schema_id) + '.' + t.name
            ELSE t.name  -- preserves alias types like SYSNAME
        END)
    AS NVARCHAR(MAX))",
                @"FROM sys.parameters AS p
JOIN sys.types AS t ON t.user_type_id = p.user_type_id
WHERE p.object_id = pr.object_id
  AND p.parameter_id > 0  -- exclude return code
ORDER BY p.parameter_id",
                "|||");

            // DB_NAME() reports the database of the current connection as the parent, so the rows
            // reflect whichever database the connection is using.
            var sql = $@"SELECT
    pr.name AS name,
    DB_NAME() AS objex_parentdatabase,
    s.name AS objex_parentschema,
    COALESCE(agg.parameters, '') AS parameters
FROM sys.procedures AS pr
JOIN sys.schemas AS s ON s.schema_id = pr.schema_id
OUTER APPLY (
    SELECT {rowParts} AS parameters
) AS agg
WHERE s.name <> 'INFORMATION_SCHEMA'";

            // The base WHERE already excludes INFORMATION_SCHEMA, so the schema filter is appended
            // with AND.
            if (schemaFilters != null && schemaFilters.Count > 0)
            {
                sql += "\n       AND s.name " + QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters);
            }

            // Rows are sorted by procedure name only, so procedures with the same name in
            // different schemas appear next to each other.
            sql += "\nORDER BY pr.name;";

            return new ParameterizedQuery(sql, parameters);
        }

        /// <summary>
        /// The type codes FN, IF, TF, FS and FT select scalar, inline table-valued, multi-statement
        /// table-valued, CLR scalar and CLR table-valued functions from sys.objects. The parameters
        /// column is built in the same way as for procedures.
        /// </summary>
        public ParameterizedQuery GetFunctionsQuery(List<string>? schemaFilters = null)
        {
            var parameters = new Dictionary<string, object>();

            // Per-routine parameter types as an expression, upper-cased and '|||'-delimited;
            // table types are qualified with their schema, alias types go through TYPE_NAME.
            var rowParts = SqlServerQueryUtils.XmlPathConcat(
                @"CAST(
    UPPER(
        CASE
            WHEN t.is_table_type = 1
                THEN SCHEMA_NAME(t.schema_id) + '.' + t.name
            ELSE TYPE_NAME(p.user_type_id)  -- shows alias (e.g., SYSNAME)
        END)
    AS NVARCHAR(MAX))",
                @"FROM sys.parameters AS p
JOIN sys.types AS t ON t.user_type_id = p.user_type_id
WHERE p.object_id = f.object_id
  AND p.parameter_id > 0  -- exclude return
ORDER BY p.parameter_id",
                "|||");

            // Rows come from sys.objects rather than a function-only view, so the type-code filter
            // in the WHERE is the only thing that limits the rows to functions.
            var sql = $@"SELECT
    f.name AS name,
    DB_NAME() AS objex_parentdatabase,
    s.name AS objex_parentschema,
    COALESCE(agg.parameters, '') AS parameters
FROM sys.objects AS f
JOIN sys.schemas AS s ON s.schema_id = f.schema_id
OUTER APPLY (
    SELECT {rowParts} AS parameters
) AS agg
WHERE f.type IN ('FN','IF','TF','FS','FT')";

            // The filter is appended with AND after the type-code condition.
            if (schemaFilters != null && schemaFilters.Count > 0)
            {
                sql += "\n AND s.name " + QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters);
            }

            sql += "\nORDER BY f.name;";
            return new ParameterizedQuery(sql, parameters);
        }

        public ParameterizedQuery GetStagesQuery(List<string>? schemaFilters = null, List<string>? databaseFilters = null)
        {
            // Snowflake concept - not supported on SQL Server
            throw new NotImplementedException("Stage extraction not yet implemented for SQL Server");
        }

        /// <summary>
        /// Sequences come from INFORMATION_SCHEMA.SEQUENCES. The base text has no WHERE, so a
        /// schema filter starts one.
        /// </summary>
        public ParameterizedQuery GetSequencesQuery(List<string>? schemaFilters = null)
        {
            var parameters = new Dictionary<string, object>();

            var sql = @"SELECT
    SEQUENCE_NAME as name,
    SEQUENCE_CATALOG as objex_parentdatabase,
    SEQUENCE_SCHEMA as objex_parentschema
FROM
    INFORMATION_SCHEMA.SEQUENCES";

            if (schemaFilters != null && schemaFilters.Count > 0)
            {
                sql += "\nWHERE SEQUENCE_SCHEMA " + QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters);
            }

            sql += "\nORDER BY SEQUENCE_NAME;";

            return new ParameterizedQuery(sql, parameters);
        }

        /// <summary>
        /// sys.table_types holds table types only, and is_user_defined = 1 restricts the rows to
        /// types created in the database.
        /// </summary>
        public ParameterizedQuery GetTableTypesQuery(List<string>? schemaFilters = null)
        {
            var parameters = new Dictionary<string, object>();

            var sql = @"SELECT
    tt.name AS name,
    DB_NAME() AS objex_parentdatabase,
    s.name AS objex_parentschema
FROM
    sys.table_types AS tt
JOIN
    sys.schemas AS s ON s.schema_id = tt.schema_id
WHERE
    tt.is_user_defined = 1";

            if (schemaFilters != null && schemaFilters.Count > 0)
            {
                sql += "\n AND s.name " + QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters);
            }

            sql += "\nORDER BY tt.name;";

            return new ParameterizedQuery(sql, parameters);
        }

        /// <summary>
        /// is_table_type = 0 keeps out the table types that GetTableTypesQuery already returns, so
        /// the two queries do not list the same type twice.
        /// </summary>
        public ParameterizedQuery GetAliasTypesQuery(List<string>? schemaFilters = null)
        {
            var parameters = new Dictionary<string, object>();

            var sql = @"SELECT
    t.name AS name,
    DB_NAME() AS objex_parentdatabase,
    s.name AS objex_parentschema
FROM
    sys.types AS t
JOIN
    sys.schemas AS s ON s.schema_id = t.schema_id
WHERE
    t.is_user_defined = 1
    AND t.is_table_type = 0";

            if (schemaFilters != null && schemaFilters.Count > 0)
            {
                sql += "\n AND s.name " + QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters);
            }

            sql += "\nORDER BY t.name;";

            return new ParameterizedQuery(sql, parameters);
        }

        /// <summary>
        /// The inner join from tr.parent_id to sys.objects only matches triggers attached to a
        /// table or view. Database-level triggers have no parent object row, so they can only come
        /// from the separate UNION ALL branch.
        /// </summary>
        public ParameterizedQuery GetTriggersQuery(List<string>? schemaFilters = null)
        {
            var parameters = new Dictionary<string, object>();

            // Capture schema for table/view triggers, and NULL for database-level triggers.
            // When schemaFilters is provided, only the table/view triggers of those schemas are extracted;
            // otherwise the database-level triggers are appended.
            var sql = @"SELECT
    tr.name AS name,
    DB_NAME() AS objex_parentdatabase,
    sch.name AS objex_parentschema
FROM sys.triggers AS tr
JOIN sys.objects AS obj ON tr.parent_id = obj.object_id
JOIN sys.schemas AS sch ON obj.schema_id = sch.schema_id
WHERE tr.parent_class_desc = 'OBJECT_OR_COLUMN'";

            // Because the database-level branch is left out whenever a filter is given, a
            // schema-filtered run never returns triggers with a null schema.
            if (schemaFilters != null && schemaFilters.Count > 0)
            {
                sql += "\n     AND sch.name " + QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters);
            }
            else
            {
                // Include database-level triggers only when no schemaFilters is present
                sql += @"
UNION ALL

SELECT
    tr.name AS name,
    DB_NAME() AS objex_parentdatabase,
    CAST(NULL AS sysname) AS objex_parentschema
FROM sys.triggers AS tr
WHERE tr.parent_class_desc = 'DATABASE'";
            }

            // ORDER BY name applies to the combined UNION ALL result, so it has to come after the
            // second branch, and it refers to the shared column alias.
            sql += "\nORDER BY name;";

            return new ParameterizedQuery(sql, parameters);
        }

        /// <summary>
        /// Gets query for listing databases with filtering (for frontend filtering).
        /// </summary>
        public ParameterizedQuery GetDatabasesWithFilteringQuery(string databaseFilterCriteria)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Gets query for listing packages (Oracle concept - may not be applicable to SQL Server).
        /// </summary>
        public ParameterizedQuery GetPackagesQuery(List<string>? schemaFilters = null)
        {
            // Packages are Oracle-specific - not supported on SQL Server
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Gets query for listing synonyms.
        /// </summary>
        public ParameterizedQuery GetSynonymsQuery(List<string>? schemaFilters = null)
        {
            // Synonyms extraction not supported on SQL Server
            throw new System.NotImplementedException();
        }
      
        /// <summary>
        /// Gets query for listing user-defined types.
        /// </summary>
        public ParameterizedQuery GetUserTypesQuery(List<string>? schemaFilters = null)
        {
            // User-defined types extraction not supported on SQL Server
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Gets a query that returns macro definitions from the database.
        /// </summary>
        public ParameterizedQuery GetMacrosQuery(List<string>? schemaFilters = null)
        {
            // Macros are Teradata-specific - not supported on SQL Server
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Gets a query that returns join index definitions from the database.
        /// </summary>
        public ParameterizedQuery GetJoinIndexesQuery(List<string>? schemaFilters = null)
        {
            // Join Indexes are Teradata-specific
            // As SQLServer does not explicitly have join indexes
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Gets the set of object types this query provider supports extraction for.
        /// </summary>
        public IReadOnlySet<TopLevelObjectType> SupportedObjectTypes { get; } = new[]
        {
            TopLevelObjectType.Database,
            TopLevelObjectType.Schema,
            TopLevelObjectType.Table,
            TopLevelObjectType.View,
            TopLevelObjectType.Procedure,
            TopLevelObjectType.Function,
            TopLevelObjectType.Sequence,
            TopLevelObjectType.TableType,
            TopLevelObjectType.AliasType,
            TopLevelObjectType.Trigger
        }.ToFrozenSet();
    }
}
