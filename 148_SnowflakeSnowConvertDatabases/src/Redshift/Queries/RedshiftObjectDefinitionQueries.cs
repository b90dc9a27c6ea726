using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Queries;
using Snowflake.SnowConvert.Databases.Core.Identifiers;
using System.Collections.Generic;
using System;

namespace Snowflake.SnowConvert.Databases.Redshift.Queries;

/// <summary>
/// Provides query generation methods for retrieving Redshift object definitions.
/// </summary>
public class RedshiftObjectDefinitionQueries : IObjectDefinitionQueries
{
    /// <summary>
    /// These column aliases must match the AS names in the column and key-constraint queries below;
    /// readers of those result sets look columns up by these names.
    /// </summary>
    internal const string ColumnNameColumn = "column_name";
    internal const string SortKeyOrdinalColumn = "sort_key_ordinal";
    internal const string IsDistKeyColumn = "is_dist_key";
    internal const string ConstraintIdColumn = "constraint_id";
    internal const string ConstraintTypeColumn = "constraint_type";
    /// <summary>
    /// The pg_constraint contype codes matched by the key-constraint query; only primary ('p') and
    /// unique ('u') keys are read.
    /// </summary>
    internal const string PrimaryKeyConstraintType = "p";
    internal const string UniqueConstraintType = "u";
    /// <summary>
    /// The trailing space is part of the prefix that IsShowTableQuery matches, so the SHOW TABLE
    /// statement must be built from this constant.
    /// </summary>
    private const string ShowTableCommand = "SHOW TABLE ";

    /// <summary>
    /// Generates query to retrieve database definition.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetDatabaseDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectName(objectSelector);
        yield return new ParameterizedQuery($"""
SELECT 'CREATE DATABASE ' || @DBEX_databaseName || ';' AS ddl;
""", new Dictionary<string, object> { { "DBEX_databaseName", objectSelector.ObjectName } });
    }

    /// <summary>
    /// Generates query to retrieve schema definition.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetSchemaDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectName(objectSelector);
        yield return new ParameterizedQuery($"""
SELECT 'CREATE SCHEMA IF NOT EXISTS ' || @DBEX_databaseName || '.' || schemas.nspname || ' AUTHORIZATION ' ||  users.usename || ';' AS ddl
FROM pg_namespace schemas
LEFT JOIN pg_user users
    ON schemas.nspowner = users.usesysid
WHERE schemas.nspname = @SHEX_schemaName;
""", new Dictionary<string, object>
        {
            ["DBEX_databaseName"] = objectSelector.ParentDatabase ?? "",
            ["SHEX_schemaName"] = objectSelector.ObjectName,
        });
    }

    /// <summary>
    /// Generates query to retrieve table definition.
    /// Uses data-carrying <see cref="ParameterizedQuery"/> fields (Query + Parameters) so the
    /// Redshift executor and DDL renderer can hydrate literals per-dialect at call sites.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetTableDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);
        // Redshift's pg_catalog.pg_class.relname and pg_namespace.nspname are stored lowercased
        // by default, so the user's quotes are stripped before the names are used.
        string schemaName = objectSelector.ParentSchema; // validated non-null by ValidateRequiredObjectNameAndSchema

        // The SHOW TABLE statement comes first and carries no parameters, so its names are inlined
        // quoted; IsShowTableQuery tells it apart from the parameterized comment query that
        // follows.
        yield return new ParameterizedQuery(
            $"{ShowTableCommand}{QuoteForShowTable(schemaName)}.{QuoteForShowTable(objectSelector.ObjectName)};");

        // sort_key_1 puts the table comment (2) before column comments (3), and sort_key_2 orders
        // column comments by attnum, so the COMMENT statements follow column order.
        yield return new ParameterizedQuery(
            """
WITH base_objects AS (
    SELECT
        c.oid,
        n.nspname,
        c.relname
    FROM pg_catalog.pg_class c
    JOIN pg_catalog.pg_namespace n ON c.relnamespace = n.oid
    WHERE c.relkind = 'r'
    AND n.nspname = @SHEX_schemaName
    AND c.relname = @TBEX_tableName
),
descriptions AS (
    SELECT
        2 AS sort_key_1,
        0 AS sort_key_2,
        'COMMENT ON TABLE ' || QUOTE_IDENT(b.nspname) || '.' || QUOTE_IDENT(b.relname) ||
        ' IS ' || QUOTE_LITERAL(d.description) || ';' AS ddl
    FROM base_objects b
    JOIN pg_catalog.pg_description d ON b.oid = d.objoid
    WHERE d.objsubid = 0
    AND d.description IS NOT NULL
    UNION ALL
    SELECT
        3 AS sort_key_1,
        a.attnum AS sort_key_2,
        'COMMENT ON COLUMN ' || QUOTE_IDENT(b.nspname) || '.' || QUOTE_IDENT(b.relname) || '.' ||
        QUOTE_IDENT(a.attname) || ' IS ' || QUOTE_LITERAL(d.description) || ';' AS ddl
    FROM base_objects b
    JOIN pg_catalog.pg_attribute a ON b.oid = a.attrelid
    JOIN pg_catalog.pg_description d ON a.attrelid = d.objoid AND a.attnum = d.objsubid
    WHERE a.attnum > 0
    AND NOT a.attisdropped
    AND d.description IS NOT NULL
)
SELECT ddl
FROM descriptions
ORDER BY sort_key_1, sort_key_2;
""",
            parameters: UnquotedTableNameParameters(schemaName, objectSelector.ObjectName));
    }

    /// <summary>
    /// Query returning ordered table columns metadata: column_name, sort_key_ordinal, is_dist_key.
    /// This avoids parsing DDL and provides direct ordinals from catalog.
    /// </summary>
    public static ParameterizedQuery GetTableColumnNamesQuery(ObjectSelector objectSelector)
    {
        // Only live user columns are returned (attnum > 0 skips system columns, dropped ones are
        // excluded), in attnum order, so row position matches column position.
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);

        string schemaName = objectSelector.ParentSchema; // validated non-null by ValidateRequiredObjectNameAndSchema
        // attsortkeyord: distkey/sortkey ordinal (0 means not part of sort key)
        // attisdistkey: bool indicating if column is part of distribution key
        return new ParameterizedQuery(
            """
SELECT a.attname AS column_name,
       a.attsortkeyord AS sort_key_ordinal,
       a.attisdistkey AS is_dist_key
FROM pg_catalog.pg_class c
JOIN pg_catalog.pg_namespace n ON c.relnamespace = n.oid
JOIN pg_catalog.pg_attribute a ON c.oid = a.attrelid
WHERE c.relkind = 'r'
AND n.nspname = @SHEX_schemaName
AND c.relname = @TBEX_tableName
AND a.attnum > 0
AND NOT a.attisdropped
ORDER BY a.attnum;
""",
            parameters: UnquotedTableNameParameters(schemaName, objectSelector.ObjectName));
    }

    /// <summary>
    /// Query returning key constraints (primary and unique) with ordered columns for strict Redshift-like behavior.
    /// Columnas: constraint_id, constraint_type (p/u), column_name (en orden de constraint).
    /// </summary>
    public static ParameterizedQuery GetTableKeyConstraintsQuery(ObjectSelector objectSelector)
    {
        // conkey can list several columns, so one row comes back per key column; ordering by
        // constraint oid keeps each constraint's rows together.
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);

        string schemaName = objectSelector.ParentSchema; // validated non-null by ValidateRequiredObjectNameAndSchema
        // NOTE: Rows are ordered by each column's position in con.conkey to preserve column order per constraint
        return new ParameterizedQuery(
            """
SELECT con.oid AS constraint_id,
       con.contype AS constraint_type,
       att.attname AS column_name
FROM pg_catalog.pg_constraint con
JOIN pg_catalog.pg_class c ON con.conrelid = c.oid
JOIN pg_catalog.pg_namespace n ON c.relnamespace = n.oid
JOIN pg_catalog.pg_attribute att ON att.attrelid = c.oid AND att.attnum = ANY (con.conkey)
WHERE c.relkind = 'r'
AND n.nspname = @SHEX_schemaName
AND c.relname = @TBEX_tableName
AND con.contype IN ('p', 'u')
ORDER BY con.oid, POSITION(',' || att.attnum::text || ',' IN ',' || array_to_string(con.conkey, ',') || ',');
""",
            parameters: UnquotedTableNameParameters(schemaName, objectSelector.ObjectName));
    }

    /// <summary>
    /// True when <paramref name="query"/> is a <c>SHOW TABLE</c> query (detected by leading text).
    /// </summary>
    public static bool IsShowTableQuery(ParameterizedQuery query)
        => query.Query.StartsWith(ShowTableCommand, StringComparison.Ordinal);

    /// <summary>
    /// Quote for a <c>SHOW TABLE</c> identifier. Strips any user-typed quotes first, then
    /// re-wraps the name as a catalog name.
    /// </summary>
    private static string QuoteForShowTable(string name)
        => RedshiftIdentifiers.QuoteCatalogName(
               RedshiftIdentifiers.UnquoteIdentifierPart(name));

    /// <summary>
    /// Builds the parameter bag for queries that compare against pg_catalog identifiers (which
    /// Redshift stores lowercased). We strip the user's quotes here so the parameters carry
    /// an unquoted identifier.
    /// </summary>
    private static Dictionary<string, object> UnquotedTableNameParameters(string schemaName, string tableName)
        => new()
        {
            ["SHEX_schemaName"] = RedshiftIdentifiers.UnquoteIdentifierPart(schemaName),
            ["TBEX_tableName"] = RedshiftIdentifiers.UnquoteIdentifierPart(tableName),
        };

    /// <summary>
    /// Generates query to retrieve view definition.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetViewDefinitionQuery(ObjectSelector objectSelector)
    {
        // Unlike the table and materialized-view paths, the view name here is unquoted at entry,
        // and only the parameterized catalog query uses it.
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);
        // Redshift pg_class/pg_namespace store identifiers lowercased by default. Unquote at the
        // entry so the query parameters carry the unquoted form the catalog holds.
        string schemaName = RedshiftIdentifiers.UnquoteIdentifierPart(objectSelector.ParentSchema);
        string viewName = RedshiftIdentifiers.UnquoteIdentifierPart(objectSelector.ObjectName);

        // A view with at least one column whose text is not a materialized definition is wrapped
        // in CREATE VIEW with the database prefix; otherwise the raw definition is returned. The
        // three UNION ALL branches have no ORDER BY, so row order is not fixed.
        yield return new ParameterizedQuery(
            """
WITH base_objects AS (
    SELECT
        c.oid,
        n.nspname,
        c.relname,
        c.relnatts,
        c.relkind,
        pg_get_viewdef(c.oid, TRUE) as view_definition
    FROM pg_catalog.pg_class c
    JOIN pg_catalog.pg_namespace n ON c.relnamespace = n.oid
    WHERE n.nspname = @SHEX_schemaName
    AND c.relname = @VWEX_viewName
    AND c.relkind = 'v'
    AND n.nspname NOT IN ('information_schema', 'pg_catalog', 'pg_internal')
),
comments AS (
    SELECT
        d.objoid,
        d.objsubid,
        d.description,
        a.attname
    FROM pg_catalog.pg_description d
    LEFT JOIN pg_catalog.pg_attribute a
        ON d.objoid = a.attrelid
        AND d.objsubid = a.attnum
    WHERE d.description IS NOT NULL
)
SELECT CASE
    WHEN b.relnatts > 0 AND b.view_definition NOT ILIKE 'CREATE MATERIALIZED View%'
    THEN 'CREATE VIEW ' || @DBEX_databaseName || '.' || QUOTE_IDENT(b.nspname) || '.' || QUOTE_IDENT(b.relname) || ' AS\n' || COALESCE(b.view_definition, '')
    ELSE COALESCE(b.view_definition, '')
    END || '\n' AS ddl
FROM base_objects b
UNION ALL
SELECT 'COMMENT ON VIEW ' || QUOTE_IDENT(b.nspname) || '.' || QUOTE_IDENT(b.relname) ||
       ' IS ' || QUOTE_LITERAL(c.description) || ';'
FROM base_objects b
JOIN comments c ON b.oid = c.objoid AND c.objsubid = 0
UNION ALL
SELECT 'COMMENT ON COLUMN ' || QUOTE_IDENT(b.nspname) || '.' || QUOTE_IDENT(b.relname) ||
       '.' || QUOTE_IDENT(c.attname) || ' IS ' || QUOTE_LITERAL(c.description) || ';'
FROM base_objects b
JOIN comments c ON b.oid = c.objoid AND c.objsubid > 0;
""",
            new Dictionary<string, object>
            {
                ["DBEX_databaseName"] = objectSelector.ParentDatabase ?? "",
                ["SHEX_schemaName"] = schemaName,
                ["VWEX_viewName"] = viewName
            });
    }

    /// <summary>
    /// Generates queries to retrieve materialized view definitions using SHOW VIEW command and comments.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetMaterializedViewDefinitionQueries(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);

        // SHOW VIEW takes names inline, so they are quoted here, while the comment query below
        // binds unquoted names to compare against the catalog.
        string quotedSchemaName = RedshiftIdentifiers.QuoteIdentifierPart(objectSelector.ParentSchema);
        string quotedViewName = RedshiftIdentifiers.QuoteIdentifierPart(objectSelector.ObjectName);

        // First query: SHOW VIEW with quoted schema and view names
        string showViewQuery = $"SHOW VIEW {quotedSchemaName}.{quotedViewName};";

        yield return new ParameterizedQuery(showViewQuery);

        // Second query: Get comments on the view using unquoted names
        string schemaName = RedshiftIdentifiers.UnquoteIdentifierPart(objectSelector.ParentSchema);
        string viewName = RedshiftIdentifiers.UnquoteIdentifierPart(objectSelector.ObjectName);

        // Same ordering scheme as the table comment query: the view comment sorts first, then
        // column comments in attnum order. DBEX_databaseName is passed but not referenced in this
        // SQL.
        yield return new ParameterizedQuery(
            """
WITH base_objects AS (
    SELECT
        c.oid,
        n.nspname,
        c.relname
    FROM pg_catalog.pg_class c
    JOIN pg_catalog.pg_namespace n ON c.relnamespace = n.oid
    WHERE c.relkind = 'v'
    AND n.nspname = @SHEX_schemaName
    AND c.relname = @VWEX_viewName
),
descriptions AS (
    SELECT
        2 AS sort_key_1,
        0 AS sort_key_2,
        'COMMENT ON VIEW ' || QUOTE_IDENT(b.nspname) || '.' || QUOTE_IDENT(b.relname) ||
        ' IS ' || QUOTE_LITERAL(d.description) || ';' AS ddl
    FROM base_objects b
    JOIN pg_catalog.pg_description d ON b.oid = d.objoid
    WHERE d.objsubid = 0
    AND d.description IS NOT NULL
    UNION ALL
    SELECT
        3 AS sort_key_1,
        a.attnum AS sort_key_2,
        'COMMENT ON COLUMN ' || QUOTE_IDENT(b.nspname) || '.' || QUOTE_IDENT(b.relname) || '.' ||
        QUOTE_IDENT(a.attname) || ' IS ' || QUOTE_LITERAL(d.description) || ';' AS ddl
    FROM base_objects b
    JOIN pg_catalog.pg_attribute a ON b.oid = a.attrelid
    JOIN pg_catalog.pg_description d ON a.attrelid = d.objoid AND a.attnum = d.objsubid
    WHERE a.attnum > 0
    AND NOT a.attisdropped
    AND d.description IS NOT NULL
)
SELECT ddl
FROM descriptions
ORDER BY sort_key_1, sort_key_2;
""",
            new Dictionary<string, object>
            {
                ["DBEX_databaseName"] = objectSelector.ParentDatabase ?? "",
                ["SHEX_schemaName"] = schemaName,
                ["VWEX_viewName"] = viewName
            });
    }

    /// <summary>
    /// Generates query to retrieve procedure definition using SHOW PROCEDURE command.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetProcedureDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);

        string quotedSchemaName = RedshiftIdentifiers.QuoteIdentifierPart(objectSelector.ParentSchema);
        string procedureNameWithParams;

        // With no parameters the signature becomes "name()"; otherwise types are joined with no
        // spaces, e.g. ["int", "varchar"] gives "name(int,varchar)".
        if (objectSelector.Parameters.Length == 0)
        {
            procedureNameWithParams = $"{objectSelector.ObjectName}()";
        }
        else
        {
            string parameterTypes = string.Join(",", objectSelector.Parameters);
            procedureNameWithParams = $"{objectSelector.ObjectName}({parameterTypes})";
        }

        // The whole signature, parentheses included, goes through QuoteIdentifierPart as one part.
        string quotedProcedureName = RedshiftIdentifiers.QuoteIdentifierPart(procedureNameWithParams);
        string showProcedureQuery = $"SHOW PROCEDURE {quotedSchemaName}.{quotedProcedureName};";

        yield return new ParameterizedQuery(showProcedureQuery);
    }

    /// <summary>
    /// Generates query to retrieve function definition.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetFunctionDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);
        string schemaName = RedshiftIdentifiers.UnquoteIdentifierPart(objectSelector.ParentSchema);
        string functionName = RedshiftIdentifiers.UnquoteIdentifierPart(objectSelector.ObjectName);
        // The signature filter compares against oidvectortypes with ", " collapsed to "," and
        // uppercased, so the selector's parameters must use that form, e.g. "INTEGER,VARCHAR"; no
        // parameters matches an empty type list.
        string functionParameters = objectSelector.Parameters.Length == 0 ? "" : string.Join(",", objectSelector.Parameters);

        // Volatility codes other than v, i or s give an empty line in the generated DDL. Only rows
        // with prokind 'f' are read, so procedures are excluded.
        yield return new ParameterizedQuery(
            """
SELECT
    'CREATE OR REPLACE FUNCTION ' || @DBEX_databaseName || '.' || QUOTE_IDENT(n.nspname) || '.' || QUOTE_IDENT(p.proname) ||
    '(' || oidvectortypes(p.proargtypes) || ')' || CHR(10) ||
    'RETURNS ' || pg_catalog.format_type(p.prorettype, NULL) || CHR(10) ||
    CASE p.provolatile
        WHEN 'v' THEN 'VOLATILE'
        WHEN 'i' THEN 'IMMUTABLE'
        WHEN 's' THEN 'STABLE'
        ELSE ''
    END || CHR(10) ||
    'AS $$' || CHR(10) ||
    p.prosrc || CHR(10) ||
    '$$ LANGUAGE ' || l.lanname || ';' AS ddl
FROM pg_proc_info p
JOIN pg_catalog.pg_namespace n ON n.oid = p.pronamespace
JOIN pg_catalog.pg_language l ON l.oid = p.prolang
WHERE n.nspname = @SHEX_schemaName
AND p.proname = @FNEX_functionName
AND p.prokind = 'f'
AND REPLACE(UPPER(oidvectortypes(p.proargtypes)), ', ', ',') = @FNEX_functionParameters;
""",
            new Dictionary<string, object>
            {
                ["DBEX_databaseName"] = objectSelector.ParentDatabase ?? "",
                ["SHEX_schemaName"] = schemaName,
                ["FNEX_functionName"] = functionName,
                ["FNEX_functionParameters"] = functionParameters
            });
    }

    /// <summary>
    /// Redshift does not support sequence definitions.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetSequenceDefinitionQuery(ObjectSelector objectSelector)
    {
        // Each unsupported object kind throws as soon as enumeration starts, not when the method
        // is called, because these methods return IEnumerable rather than use yield.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Redshift does not support table type definitions.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetTableTypeDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Redshift does not support alias type definitions.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetAliasTypeDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Redshift does not support trigger definitions.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetTriggerDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Redshift does not support macro definitions.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetMacroDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotSupportedException("Redshift does not support macros.");
    }

    /// <summary>
    /// Redshift does not support package definitions.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetPackageDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotSupportedException("Redshift does not support package DDL extraction.");
    }

    /// <summary>
    /// Redshift does not support synonym definitions.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetSynonymDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotSupportedException("Redshift does not support synonym DDL extraction.");
    }

    /// <summary>
    /// Redshift does not support user type definitions.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetUserTypeDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotSupportedException("Redshift does not support user type DDL extraction.");
    }

    /// <summary>
    /// Redshift does not support join index definitions.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetJoinIndexDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotSupportedException("Redshift does not support join index DDL extraction.");
    }
}
