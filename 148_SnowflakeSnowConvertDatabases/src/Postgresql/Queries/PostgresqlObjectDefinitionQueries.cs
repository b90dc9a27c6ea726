/*
 * Builds parameterized pg_catalog queries whose result column "ddl" holds the DDL of one
 * PostgreSQL object. Each supported method yields exactly one query: the table query returns many
 * ordered fragment rows, and the others return one row per matching object. The operations class
 * reads these rows through its multi-row DDL path. Schema and object names are unquoted before
 * they are compared with catalog names. The database name is re-quoted on the server with
 * quote_ident. Object kinds that PostgreSQL lacks throw NotSupportedException.
 */
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Queries;
using Snowflake.SnowConvert.Databases.Postgresql.Utils;

namespace Snowflake.SnowConvert.Databases.Postgresql.Queries;

/// <summary>
/// Queries for extracting Database object definitions from a PostgreSQL instance.
/// </summary>
public partial class PostgresqlObjectDefinitionQueries : IObjectDefinitionQueries
{
    /// <inheritdoc/>
    public IEnumerable<ParameterizedQuery> GetDatabaseDefinitionQuery(ObjectSelector objectSelector)
    {
        // Because this method uses yield, this validation runs only when the result is enumerated,
        // not when the method is called.
        QueryUtils.ValidateRequiredObjectName(objectSelector);

        // The name is passed as given and quoted by quote_ident on the server, so a mixed-case
        // name such as MyDb becomes "MyDb" in the output.
        yield return new ParameterizedQuery(
            """
            SELECT 'CREATE DATABASE ' || quote_ident(@DBEX_databaseName) || ';' AS ddl;
            """,
            new Dictionary<string, object>
            {
                ["DBEX_databaseName"] = objectSelector.ObjectName,
            });
    }

    /// <inheritdoc/>
    public IEnumerable<ParameterizedQuery> GetSchemaDefinitionQuery(ObjectSelector objectSelector)
    {
        // Like every iterator here, this validation is deferred until the caller enumerates the
        // sequence.
        QueryUtils.ValidateRequiredObjectName(objectSelector);

        // The query returns no row when no pg_namespace entry has that name. ParentDatabase is
        // null-coalesced so that the parameter dictionary never holds null.
        yield return new ParameterizedQuery(
            """
            SELECT 'CREATE SCHEMA IF NOT EXISTS '
                || quote_ident(@DBEX_databaseName)
                || '.' || quote_ident(schemas.nspname) || ';' AS ddl
            FROM pg_catalog.pg_namespace schemas
            WHERE schemas.nspname = @SHEX_schemaName;
            """,
            new Dictionary<string, object>
            {
                ["DBEX_databaseName"] = objectSelector.ParentDatabase ?? string.Empty,
                ["SHEX_schemaName"] = PostgresqlIdentifiers.UnquoteIdentifierPart(objectSelector.ObjectName),
            });
    }

    /// <inheritdoc/>
    public IEnumerable<ParameterizedQuery> GetTableDefinitionQuery(ObjectSelector objectSelector)
    {
        // Both ParentSchema and ObjectName must be present. This check is deferred until
        // enumeration.
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);

        // The query assembles CREATE TABLE from rows sorted by seq. The header is 2, "(" is 5,
        // columns are 100000000 plus attnum, and constraints are 200000000 plus the oid modulo
        // 100000000. Then ")" is 299999999 and ";" is 600000000. For columns with attnum 1 and 2,
        // the seqs are 100000001 and 100000002. ROW_NUMBER gives only the second column a leading
        // comma, and constraints always carry one because columns precede them. Only ordinary,
        // non-partition tables (relkind 'r') match. Only primary key, unique and check constraints
        // are emitted. Generated columns are tested before defaults because they also have a
        // pg_attrdef entry.
        yield return new ParameterizedQuery(
            """
            WITH base_tables AS (
                SELECT
                    c.oid::BIGINT AS table_id,
                    quote_ident(n.nspname) AS schemaname,
                    quote_ident(c.relname) AS tablename
                FROM pg_catalog.pg_class c
                JOIN pg_catalog.pg_namespace n ON n.oid = c.relnamespace
                WHERE c.relkind = 'r'
                  AND c.relispartition = false
                  AND n.nspname = @SHEX_schemaName
                  AND c.relname = @TBEX_tableName
            ),
            column_details AS (
                SELECT
                    bt.table_id,
                    bt.schemaname,
                    bt.tablename,
                    100000000 + a.attnum AS seq,
                    CASE WHEN ROW_NUMBER() OVER (PARTITION BY a.attrelid ORDER BY a.attnum) > 1 THEN ',' ELSE '' END
                    || '    ' || quote_ident(a.attname) || ' '
                    || pg_catalog.format_type(a.atttypid, a.atttypmod)
                    || CASE WHEN a.attnotnull THEN ' NOT NULL' ELSE '' END
                    || CASE
                        WHEN (row_to_json(a.*)->>'attgenerated') = 's'
                            THEN ' GENERATED ALWAYS AS ('
                                || pg_catalog.pg_get_expr(adef.adbin, adef.adrelid)
                                || ') STORED'
                        WHEN a.atthasdef
                            THEN ' DEFAULT ' || pg_catalog.pg_get_expr(adef.adbin, adef.adrelid)
                        ELSE ''
                    END AS ddl
                FROM base_tables bt
                JOIN pg_catalog.pg_attribute a ON a.attrelid = bt.table_id
                LEFT JOIN pg_catalog.pg_attrdef adef
                    ON adef.adrelid = a.attrelid AND adef.adnum = a.attnum
                WHERE a.attnum > 0 AND NOT a.attisdropped
            ),
            constraints AS (
                SELECT
                    bt.table_id,
                    bt.schemaname,
                    bt.tablename,
                    200000000 + (con.oid::BIGINT % 100000000) AS seq,
                    ',    ' || pg_catalog.pg_get_constraintdef(con.oid, true) AS ddl
                FROM pg_catalog.pg_constraint con
                JOIN base_tables bt ON bt.table_id = con.conrelid
                WHERE con.contype IN ('p', 'u', 'c')
            ),
            ddl_blocks AS (
                SELECT
                    table_id, schemaname, tablename, 2 AS seq,
                    'CREATE TABLE IF NOT EXISTS '
                    || quote_ident(@DBEX_databaseName)
                    || '.' || schemaname || '.' || tablename AS ddl
                FROM base_tables
                UNION ALL
                SELECT table_id, schemaname, tablename, 5, '(' FROM base_tables
                UNION ALL
                SELECT * FROM column_details
                UNION ALL
                SELECT * FROM constraints
                UNION ALL
                SELECT table_id, schemaname, tablename, 299999999, ')' FROM base_tables
                UNION ALL
                SELECT table_id, schemaname, tablename, 600000000, ';' FROM base_tables
            )
            SELECT ddl
            FROM ddl_blocks
            ORDER BY table_id, schemaname, tablename, seq;
            """,
            new Dictionary<string, object>
            {
                ["DBEX_databaseName"] = objectSelector.ParentDatabase ?? string.Empty,
                ["SHEX_schemaName"] = PostgresqlIdentifiers.UnquoteIdentifierPart(objectSelector.ParentSchema),
                ["TBEX_tableName"] = PostgresqlIdentifiers.UnquoteIdentifierPart(objectSelector.ObjectName),
            });
    }

    /// <inheritdoc/>
    /// <remarks>
    /// The view materializes a single row containing the complete CREATE VIEW statement.
    /// </remarks>
    public IEnumerable<ParameterizedQuery> GetViewDefinitionQuery(ObjectSelector objectSelector)
    {
        // Both schema and view name are required. The check runs on enumeration.
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);

        // Only plain views (relkind 'v') match. The body from pg_get_viewdef in pretty form starts
        // on a new line after AS, which is what CHR(10) produces. A missing view yields no row.
        yield return new ParameterizedQuery(
            """
            SELECT
                'CREATE VIEW '
                || quote_ident(@DBEX_databaseName)
                || '.' || quote_ident(n.nspname)
                || '.' || quote_ident(c.relname)
                || ' AS ' || CHR(10)
                || pg_catalog.pg_get_viewdef(c.oid, true) AS ddl
            FROM pg_catalog.pg_class c
            JOIN pg_catalog.pg_namespace n ON n.oid = c.relnamespace
            WHERE c.relkind = 'v'
              AND n.nspname = @SHEX_schemaName
              AND c.relname = @VWEX_viewName;
            """,
            new Dictionary<string, object>
            {
                ["DBEX_databaseName"] = objectSelector.ParentDatabase ?? string.Empty,
                ["SHEX_schemaName"] = PostgresqlIdentifiers.UnquoteIdentifierPart(objectSelector.ParentSchema),
                ["VWEX_viewName"] = PostgresqlIdentifiers.UnquoteIdentifierPart(objectSelector.ObjectName),
            });
    }

    /// <inheritdoc/>
    /// <remarks>
    /// The materialized view materializes a single row containing the complete CREATE MATERIALIZED VIEW statement.
    /// </remarks>
    public IEnumerable<ParameterizedQuery> GetMaterializedViewDefinitionQueries(ObjectSelector objectSelector)
    {
        // The same deferred check applies: schema and name are both required.
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);

        // This query is identical to the view query except that it matches relkind 'm', so a plain
        // view of the same name is not returned. It reuses the VWEX_viewName parameter key.
        yield return new ParameterizedQuery(
            """
            SELECT
                'CREATE MATERIALIZED VIEW '
                || quote_ident(@DBEX_databaseName)
                || '.' || quote_ident(n.nspname)
                || '.' || quote_ident(c.relname)
                || ' AS ' || CHR(10)
                || pg_catalog.pg_get_viewdef(c.oid, true) AS ddl
            FROM pg_catalog.pg_class c
            JOIN pg_catalog.pg_namespace n ON n.oid = c.relnamespace
            WHERE c.relkind = 'm'
              AND n.nspname = @SHEX_schemaName
              AND c.relname = @VWEX_viewName;
            """,
            new Dictionary<string, object>
            {
                ["DBEX_databaseName"] = objectSelector.ParentDatabase ?? string.Empty,
                ["SHEX_schemaName"] = PostgresqlIdentifiers.UnquoteIdentifierPart(objectSelector.ParentSchema),
                ["VWEX_viewName"] = PostgresqlIdentifiers.UnquoteIdentifierPart(objectSelector.ObjectName),
            });
    }

    /// <inheritdoc/>
    /// <remarks>
    /// The procedure materializes a single row containing the complete CREATE PROCEDURE statement.
    /// </remarks>
    public IEnumerable<ParameterizedQuery> GetProcedureDefinitionQuery(ObjectSelector objectSelector)
    {
        // The kind code 'p' limits the pg_proc match to procedures.
        return GetRoutineDefinitionQuery(objectSelector, "p");
    }

    /// <inheritdoc/>
    /// <remarks>
    /// The function materializes a single row containing the complete CREATE FUNCTION statement.
    /// </remarks>
    public IEnumerable<ParameterizedQuery> GetFunctionDefinitionQuery(ObjectSelector objectSelector)
    {
        // The kind code 'f' limits the match to ordinary functions, so procedures and aggregates
        // of the same name are excluded.
        return GetRoutineDefinitionQuery(objectSelector, "f");
    }

    /// <summary>
    /// This is an iterator, so the public wrappers also return lazily, and validation happens at
    /// enumeration. The argument list picks one overload among routines that share a name.
    /// </summary>
    private static IEnumerable<ParameterizedQuery> GetRoutineDefinitionQuery(ObjectSelector objectSelector, string prokind)
    {
        // The schema and routine name must both be set before any catalog lookup.
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);

        // pg_namespace.nspname holds names without surrounding quotes, so the selector's name is
        // unquoted first.
        var schemaName = PostgresqlIdentifiers.UnquoteIdentifierPart(objectSelector.ParentSchema);
        // The routine name is unquoted for the same reason: it is compared directly with
        // pg_proc.proname.
        var routineName = PostgresqlIdentifiers.UnquoteIdentifierPart(objectSelector.ObjectName);
        // Types are joined with a bare comma to match the catalog side. Only the catalog side is
        // uppercased, so the caller must supply uppercase type names. For example,
        // ["INTEGER","TEXT"] becomes "INTEGER,TEXT", which equals oidvectortypes "integer, text"
        // after UPPER and the REPLACE of ", ".
        var routineParams = objectSelector.Parameters.Length == 0
            ? string.Empty
            : string.Join(",", objectSelector.Parameters);

        // These constants name both the SQL placeholders and the dictionary keys, so the two
        // cannot drift apart.
        const string schemaParameterName = "SHEX_schemaName";
        const string functionNameParameterName = "FNEX_functionName";
        const string functionParametersParameterName = "FNEX_functionParameters";

        // prokind is interpolated into the SQL text rather than bound, and only the literal codes
        // from the two wrappers reach it. pg_get_functiondef emits CREATE OR REPLACE FUNCTION or
        // PROCEDURE, which the operations class then prefixes with the database name.
        var ddlQuery = $"""
            SELECT pg_catalog.pg_get_functiondef(p.oid) AS ddl
            FROM pg_catalog.pg_proc p
            JOIN pg_catalog.pg_namespace n ON n.oid = p.pronamespace
            WHERE n.nspname = @{schemaParameterName}
              AND p.proname = @{functionNameParameterName}
              AND p.prokind = '{prokind}'
              AND REPLACE(UPPER(pg_catalog.oidvectortypes(p.proargtypes)), ', ', ',')
                  = @{functionParametersParameterName};
            """;

        // Keys must match the @-placeholders exactly. The schema, name and argument-list values
        // come from the locals computed above.
        yield return new ParameterizedQuery(
            ddlQuery,
            new Dictionary<string, object>
            {
                ["DBEX_databaseName"] = objectSelector.ParentDatabase ?? string.Empty,
                [schemaParameterName] = schemaName,
                [functionNameParameterName] = routineName,
                [functionParametersParameterName] = routineParams,
            });
    }

    /// <inheritdoc/>
    /// <remarks>
    /// PostgreSQL does not have table types.
    /// </remarks>
    /// <exception cref="NotSupportedException">
    /// Thrown because PostgreSQL does not support table types.
    /// </exception>
    public IEnumerable<ParameterizedQuery> GetTableTypeDefinitionQuery(ObjectSelector objectSelector)
    {
        // This method has no yield, so it throws as soon as it is called, not on enumeration.
        throw new NotSupportedException("PostgreSQL does not have the concept of table types (use regular tables or composite types).");
    }

    /// <inheritdoc/>
    /// <remarks>
    /// PostgreSQL does not have alias types in this sense.
    /// </remarks>
    /// <exception cref="NotSupportedException">
    /// Thrown because PostgreSQL does not support alias types.
    /// </exception>
    public IEnumerable<ParameterizedQuery> GetAliasTypeDefinitionQuery(ObjectSelector objectSelector)
    {
        // This method throws immediately on call because it is not an iterator. The caller must
        // check object support before calling it.
        throw new NotSupportedException("PostgreSQL does not have alias types in the Teradata sense; use CREATE DOMAIN.");
    }

    /// <inheritdoc/>
    /// <remarks>
    /// PostgreSQL does not have macros.
    /// </remarks>
    /// <exception cref="NotSupportedException">
    /// Thrown because PostgreSQL does not support macros.
    /// </exception>
    public IEnumerable<ParameterizedQuery> GetMacroDefinitionQuery(ObjectSelector objectSelector)
    {
        // Macros are unsupported, and the exception surfaces at call time.
        throw new NotSupportedException("PostgreSQL does not support macros.");
    }

    /// <inheritdoc/>
    /// <remarks>
    /// PostgreSQL does not have packages (this is an Oracle feature).
    /// </remarks>
    /// <exception cref="NotSupportedException">
    /// Thrown because PostgreSQL does not support packages.
    /// </exception>
    public IEnumerable<ParameterizedQuery> GetPackageDefinitionQuery(ObjectSelector objectSelector)
    {
        // Packages are unsupported. The method throws on call rather than yielding an empty
        // sequence.
        throw new NotSupportedException("PostgreSQL does not support packages (the Oracle feature).");
    }

    /// <inheritdoc/>
    /// <remarks>
    /// PostgreSQL does not have synonyms.
    /// </remarks>
    /// <exception cref="NotSupportedException">
    /// Thrown because PostgreSQL does not support synonyms.
    /// </exception>
    public IEnumerable<ParameterizedQuery> GetSynonymDefinitionQuery(ObjectSelector objectSelector)
    {
        // Synonyms are unsupported. The method throws on call and never reaches the database.
        throw new NotSupportedException("PostgreSQL does not support synonyms.");
    }

    /// <inheritdoc/>
    /// <remarks>
    /// PostgreSQL does not have join indexes (this is a Teradata feature).
    /// </remarks>
    /// <exception cref="NotSupportedException">
    /// Thrown because PostgreSQL does not support join indexes.
    /// </exception>
    public IEnumerable<ParameterizedQuery> GetJoinIndexDefinitionQuery(ObjectSelector objectSelector)
    {
        // Join indexes are unsupported. This method throws immediately, like the other unsupported
        // kinds.
        throw new NotSupportedException("PostgreSQL does not support join indexes.");
    }
}
