/*
 * Builds, for each kind of SQL Server object, catalog queries that return its DDL in a single
 * column named ddl. Most methods turn the ObjectSelector into a name parameter and yield one
 * ParameterizedQuery that reads sys catalog views. Databases and schemas use the plain object
 * name; every other kind uses the schema-qualified name from SqlServerQueryUtils. Procedures,
 * functions, triggers and views return stored module text, while databases, schemas, tables,
 * sequences, table types and alias types have their CREATE statements assembled in T-SQL. Table
 * and table-type queries splice in shared static aggregation fragments that only work inside SQL
 * defining the aliases they reference.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Queries;
using Snowflake.SnowConvert.Databases.SqlServer.Utils;

namespace Snowflake.SnowConvert.Databases.SqlServer.Queries;

/// <summary>
/// Holds no instance state; only the static aggregation strings are shared, so one instance can
/// serve any number of calls.
/// </summary>
public class SqlServerObjectDefinitionQueries : IObjectDefinitionQueries
{

    /// <summary>
    /// Looks up the collation in sys.databases and adds a COLLATE clause only when one was found,
    /// e.g. Sales gives CREATE DATABASE [Sales] COLLATE SQL_Latin1_General_CP1_CI_AS;. A name with
    /// no row still yields CREATE DATABASE [name]; without a collation rather than an empty result.
    /// Being an iterator, the query object is only created once the result is enumerated.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetDatabaseDefinitionQuery(ObjectSelector objectSelector)
    {
        // Produces body row: CREATE DATABASE <name> COLLATE <collation>;
        yield return new ParameterizedQuery(
            @"DECLARE @DatabaseName NVARCHAR(128) = @DBEX_databaseName;
DECLARE @Collation NVARCHAR(128);

SELECT @Collation = collation_name
FROM sys.databases
WHERE name = @DatabaseName;

SELECT 'CREATE DATABASE ' + QUOTENAME(@DatabaseName) + 
       CASE WHEN @Collation IS NOT NULL THEN ' COLLATE ' + @Collation ELSE '' END + 
       ';' AS ddl;",
            new Dictionary<string, object> { { "DBEX_databaseName", objectSelector.ObjectName } }
        );
    }

    public IEnumerable<ParameterizedQuery> GetSchemaDefinitionQuery(ObjectSelector objectSelector)
    {
        // Produces body row: CREATE SCHEMA <name> AUTHORIZATION <owner>;
        yield return new ParameterizedQuery(
            @"DECLARE @SchemaName NVARCHAR(128) = @SHEX_schemaName;
DECLARE @SchemaOwner NVARCHAR(128);
SELECT @SchemaOwner = dp.name
FROM sys.schemas s
JOIN sys.database_principals dp ON s.principal_id = dp.principal_id
WHERE s.name = @SchemaName;
SELECT 'CREATE SCHEMA ' + QUOTENAME(@SchemaName) + ' AUTHORIZATION ' + QUOTENAME(@SchemaOwner) + ';' AS ddl;",

            new Dictionary<string, object> { { "SHEX_schemaName", objectSelector.ObjectName } }
        );

    }
    /// <summary>
    /// Yields one query that rebuilds a table as CREATE TABLE with columns, primary key, unique and
    /// check constraints inline, followed by one ALTER TABLE ... ADD CONSTRAINT per foreign key.
    /// The C# only prepares aggregation fragments and splices them into the SQL by string
    /// interpolation, so each alias a fragment references (ColumnDefinitions, f, i, pk_uc, chk,
    /// fk_ddls) must exist where it lands.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetTableDefinitionQuery(ObjectSelector objectSelector)
    {
        // Per-column text ordered by column_id and joined with ", ". Each item starts with a
        // newline and four spaces, so two columns come out as "\n    Id int NOT NULL, \n    Name
        // nvarchar(50) NULL". It reads the columns exposed by the ColumnDefinitions CTE, so
        // renaming one there breaks this. For lengths, nvarchar(50) is stored as max_length 100
        // and divided back to 50, and -1 prints MAX.
        var columnAggregation = SqlServerQueryUtils.XmlPathConcat(
        "CHAR(10) +\n" +
        "'    ' + column_name + ' ' +\n" +
        "CASE WHEN is_computed = 1\n" +
        "/* A computed column has no type, collation, identity or default of its own: it is\n" +
        "   `name AS (definition)`, and only a PERSISTED one may carry NOT NULL. Emitting its\n" +
        "   type instead turns it into a plain column that the data load never fills. */\n" +
        "THEN 'AS ' + computed_definition +\n" +
        "     CASE WHEN is_persisted = 1\n" +
        "          THEN ' PERSISTED' + CASE WHEN is_nullable = 0 THEN ' NOT NULL' ELSE '' END\n" +
        "          ELSE '' END\n" +
        "ELSE\n" +
        "CASE\n" +
        "    /* max_length is byte count; Unicode types store 2 bytes per character (match table types / alias types). */\n" +
        "    WHEN data_type IN ('char', 'varchar', 'binary', 'varbinary')\n" +
        "        THEN data_type + '(' +\n" +
        "             CASE WHEN max_length = -1 THEN 'MAX' ELSE CAST(max_length AS VARCHAR) END + ')'\n" +
        "    WHEN data_type IN ('nchar', 'nvarchar')\n" +
        "        THEN data_type + '(' +\n" +
        "             CASE WHEN max_length = -1 THEN 'MAX' ELSE CAST(max_length / 2 AS VARCHAR) END + ')'\n" +
        "    WHEN data_type IN ('decimal', 'numeric')\n" +
        "        THEN data_type + '(' + CAST(precision AS VARCHAR) + ', ' + CAST(scale AS VARCHAR) + ')'\n" +
        "    WHEN data_type IN ('datetime2', 'datetimeoffset', 'time')\n" +
        "        THEN data_type + '(' + CAST(scale AS VARCHAR) + ')'\n" +
        "    ELSE data_type\n" +
        "END +\n" +
        "CASE WHEN collation_name IS NOT NULL AND data_type IN ('char', 'varchar', 'nchar', 'nvarchar', 'text', 'ntext')\n" +
        "     THEN ' COLLATE ' + collation_name ELSE '' END +\n" +
        "CASE WHEN is_identity = 1 THEN ' IDENTITY(' + CAST(seed_value AS VARCHAR) + ',' + CAST(increment_value AS VARCHAR) + ')' ELSE '' END +\n" +
        "CASE WHEN is_nullable = 0 THEN ' NOT NULL' ELSE ' NULL' END +\n" +
        "column_default_suffix\n" +
        "END",
            "FROM ColumnDefinitions ORDER BY column_id",
            ", "
        );

        // Lists the foreign key's local columns, correlated to the outer sys.foreign_keys alias f,
        // so it is valid only inside fk_cols. Ordering by constraint_column_id matches the
        // referenced list below, which lines the nth local column up with the nth referenced
        // column.
        var fkSourceColumnsAggregation = SqlServerQueryUtils.XmlPathConcat(
            "CAST(QUOTENAME(pc.name) AS NVARCHAR(MAX)) COLLATE DATABASE_DEFAULT",
            "FROM sys.foreign_key_columns fc\n" +
            "JOIN sys.columns pc ON pc.object_id = fc.parent_object_id AND pc.column_id = fc.parent_column_id\n" +
            "WHERE fc.constraint_object_id = f.object_id\n" +
            "ORDER BY fc.constraint_column_id",
            ", "
        );
        // Uses the same correlation and ordering as the local list but resolves columns on the
        // referenced table. Keeping both ORDER BY clauses identical is what keeps multi-column
        // keys paired correctly.
        var fkReferencedColumnsAggregation = SqlServerQueryUtils.XmlPathConcat(
            "CAST(QUOTENAME(rc.name) AS NVARCHAR(MAX)) COLLATE DATABASE_DEFAULT",
            "FROM sys.foreign_key_columns fc\n" +
             "JOIN sys.columns rc ON rc.object_id = fc.referenced_object_id AND rc.column_id = fc.referenced_column_id\n" +
             "WHERE fc.constraint_object_id = f.object_id\n" +
             "ORDER BY fc.constraint_column_id",
             ", "
         );

        // Joins the finished ALTER TABLE statements with newlines, ordered by foreign key name so
        // output is stable. Each one gets ON DELETE or ON UPDATE only when its action code is
        // non-zero: 1 gives CASCADE, 2 SET NULL, 3 SET DEFAULT, and any other value NO ACTION.
        var fkAggregation = SqlServerQueryUtils.XmlPathConcat(
             "ddl_part",
             "FROM fk_ddls ORDER BY fk_name",
            "\n"
         );

        // OBJECT_ID resolves the name once, and @obj_id scopes every CTE. A missing table returns
        // a SQL comment instead of an error. For a one-part name, PARSENAME(...,2) is NULL and
        // COALESCE drops the schema prefix from the message. Column names are wrapped in double
        // quotes when they contain characters outside letters, digits, _, @, # and $, start with a
        // digit, or appear in the reserved-word list. Defaults keep their constraint name when one
        // exists. The CREATE TABLE header uses the parameter text as passed, while ALTER TABLE
        // rebuilds names with QUOTENAME. The foreign key block follows a blank line only when it
        // is non-empty.
        string tableDdlExtractionQuery3 =
        @$"DECLARE @DDL NVARCHAR(MAX) = '';
DECLARE @TableCompleteName NVARCHAR(MAX) = @TBEX_tableNameSchemaQualified;
DECLARE @obj_id INT = OBJECT_ID(@TableCompleteName);

IF @obj_id IS NULL
BEGIN
    SELECT @DDL =
        '/* Table not found in ' + QUOTENAME(DB_NAME()) +
        '. Checked name: ' + COALESCE(PARSENAME(@TableCompleteName, 2) + '.', '') +
        COALESCE(PARSENAME(@TableCompleteName, 1), '') +
        '. Verify database context, schema, permissions, and spelling. */';
END
ELSE
BEGIN
    ;WITH ColumnDefinitions AS (
        SELECT c.column_id,
            CASE
                WHEN c.name LIKE '%[^a-zA-Z0-9_@#$]%' OR -- Contains special characters
                     c.name LIKE '[0-9]%' OR -- Starts with a number
                     LOWER(c.name) IN
                     ('add', 'all', 'alter', 'and', 'any', 'as', 'asc', 'authorization', 'backup',
                      'begin', 'between', 'break', 'browse', 'bulk', 'by', 'cascade', 'case',
                      'check', 'checkpoint', 'close', 'clustered', 'coalesce', 'collate',
                      'column', 'commit', 'compute', 'constraint', 'contains', 'containstable',
                      'continue', 'convert', 'create', 'cross', 'current', 'current_date',
                      'current_time', 'current_timestamp', 'current_user', 'cursor', 'database',
                      'dbcc', 'deallocate', 'declare', 'default', 'delete', 'deny', 'desc',
                      'disk', 'distinct', 'distributed', 'double', 'drop', 'dump', 'else', 'end',
                      'errlvl', 'escape', 'except', 'exec', 'execute', 'exists', 'exit',
                      'external', 'fetch', 'file', 'fillfactor', 'for', 'foreign', 'freetext',
                      'freetexttable', 'from', 'full', 'function', 'goto', 'grant', 'group',
                      'having', 'holdlock', 'identity', 'identity_insert', 'identitycol', 'if',
                      'in', 'index', 'inner', 'insert', 'intersect', 'into', 'is', 'join', 'key',
                      'kill', 'left', 'like', 'lineno', 'load', 'merge', 'national', 'nocheck',
                      'nonclustered', 'not', 'null', 'nullif', 'of', 'off', 'offsets', 'on',
                      'open', 'opendatasource', 'openquery', 'openrowset', 'openxml', 'option',
                      'or', 'order', 'outer', 'over', 'percent', 'pivot', 'plan', 'precision',
                      'primary', 'print', 'proc', 'procedure', 'public', 'raiserror', 'read',
                      'readtext', 'reconfigure', 'references', 'replication', 'restore',
                      'restrict', 'return', 'revert', 'revoke', 'right', 'rollback', 'rowcount',
                      'rowguidcol', 'rule', 'save', 'schema', 'securityaudit', 'select',
                      'semantickeyphrasetable', 'semanticsimilaritydetailstable',
                      'semanticsimilaritytable', 'session_user', 'set', 'setuser', 'shutdown',
                      'some', 'statistics', 'system_user', 'table', 'tablesample', 'textsize',
                      'then', 'to', 'top', 'tran', 'transaction', 'trigger', 'truncate',
                      'try_convert', 'tsequal', 'union', 'unique', 'unpivot', 'update',
                      'updatetext', 'use', 'user', 'values', 'varying', 'view', 'waitfor', 'when',
                      'where', 'while', 'with', 'within', 'writetext')
                    THEN '""' + c.name + '""'
                ELSE c.name
                END AS column_name,
            t.name  AS data_type,
            c.max_length,
            c.precision,
            c.scale,
            c.is_nullable,
            c.collation_name,
            CAST(
                CASE
                    WHEN d.definition IS NULL THEN ''
                    WHEN d.name IS NOT NULL THEN
                        ' CONSTRAINT ' + QUOTENAME(d.name) COLLATE DATABASE_DEFAULT + ' DEFAULT ' + d.definition
                    ELSE ' DEFAULT ' + d.definition
                END AS NVARCHAR(MAX)) COLLATE DATABASE_DEFAULT AS column_default_suffix,
            c.is_identity,
            ic.seed_value,
            ic.increment_value,
            c.is_computed,
            cc.is_persisted,
            CAST(cc.definition AS NVARCHAR(MAX)) COLLATE DATABASE_DEFAULT AS computed_definition
        FROM sys.columns c
              JOIN sys.types t ON c.user_type_id = t.user_type_id
              LEFT JOIN sys.default_constraints d ON c.default_object_id = d.object_id
              LEFT JOIN sys.identity_columns ic ON c.object_id = ic.object_id AND c.column_id = ic.column_id
              LEFT JOIN sys.computed_columns cc ON c.object_id = cc.object_id AND c.column_id = cc.column_id
        WHERE c.object_id = @obj_id),
    pk_uc AS (
        SELECT
            i.name AS constraint_name,
            CASE WHEN i.is_primary_key = 1 THEN 'PRIMARY KEY' ELSE 'UNIQUE' END AS constraint_type,
            i.type_desc AS index_type_desc,
            {KeyListAggregation} AS key_list
        FROM sys.indexes AS i
        WHERE i.object_id = @obj_id AND (i.is_primary_key = 1 OR i.is_unique_constraint = 1)
    ),
    chk AS (
        SELECT cc.name AS constraint_name, cc.definition
        FROM sys.check_constraints AS cc
        WHERE cc.parent_object_id = @obj_id
    ),
    constraints_agg AS (
        SELECT {KeysBlockAggregation} AS keys_block
    ),
    checks_agg AS (
        SELECT {ChecksBlockAggregation} AS checks_block
    ),
    fk_cols AS (
        SELECT
            f.object_id AS constraint_object_id,
            {fkSourceColumnsAggregation} AS parent_key_list,
            {fkReferencedColumnsAggregation} AS referenced_key_list
        FROM sys.foreign_keys f
        WHERE f.parent_object_id = @obj_id
    ),
    fk_ddls AS (
        SELECT
            f.name AS fk_name,
            CAST(
                'ALTER TABLE ' +
                QUOTENAME(OBJECT_SCHEMA_NAME(f.parent_object_id)) + '.' + QUOTENAME(OBJECT_NAME(f.parent_object_id)) +
                CHAR(10) + '    ADD CONSTRAINT ' + QUOTENAME(f.name) +
                ' FOREIGN KEY (' + k.parent_key_list + ') REFERENCES ' +
                QUOTENAME(OBJECT_SCHEMA_NAME(f.referenced_object_id)) + '.' + QUOTENAME(OBJECT_NAME(f.referenced_object_id)) +
                ' (' + k.referenced_key_list + ')' +
                CASE WHEN f.delete_referential_action <> 0 THEN
                    ' ON DELETE ' + CASE f.delete_referential_action
                        WHEN 1 THEN 'CASCADE'
                        WHEN 2 THEN 'SET NULL'
                        WHEN 3 THEN 'SET DEFAULT'
                        ELSE 'NO ACTION'
                    END
                ELSE '' END +
                CASE WHEN f.update_referential_action <> 0 THEN
                    ' ON UPDATE ' + CASE f.update_referential_action
                        WHEN 1 THEN 'CASCADE'
                        WHEN 2 THEN 'SET NULL'
                        WHEN 3 THEN 'SET DEFAULT'
                        ELSE 'NO ACTION'
                    END
                ELSE '' END + ';'
            AS NVARCHAR(MAX)) COLLATE DATABASE_DEFAULT AS ddl_part
        FROM sys.foreign_keys f
        JOIN fk_cols k ON k.constraint_object_id = f.object_id
        WHERE f.parent_object_id = @obj_id
    ),
    fk_agg AS (
        SELECT {fkAggregation} AS fk_block
    )
    SELECT @DDL =
        'CREATE TABLE ' + @TableCompleteName + ' (' + CHAR(10) +
        {columnAggregation} +
        COALESCE((SELECT keys_block FROM constraints_agg), '') +
        COALESCE((SELECT checks_block FROM checks_agg), '') +
        CHAR(10) + ')' +
        CASE WHEN COALESCE((SELECT fk_block FROM fk_agg), '') <> ''
             THEN CHAR(10) + CHAR(10) + (SELECT fk_block FROM fk_agg)
             ELSE '' END;
END

SELECT @DDL AS ddl;";

        // The dictionary key TBEX_tableNameSchemaQualified matches @TBEX_tableNameSchemaQualified
        // in the SQL text without its @; every query here pairs its key and parameter name the
        // same way.
        yield return new ParameterizedQuery(
        tableDdlExtractionQuery3,
         new Dictionary<string, object>
         {
             {"TBEX_tableNameSchemaQualified", SqlServerQueryUtils.GetSchemaQualifiedName(objectSelector)}
         }
        );
    }

    /// <summary>
    /// Returns the module text stored in the catalog via OBJECT_DEFINITION rather than rebuilding
    /// it. An unknown name makes OBJECT_ID return NULL, so the query yields one row whose ddl is
    /// NULL rather than no row.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetViewDefinitionQuery(ObjectSelector objectSelector)
    {
        yield return new ParameterizedQuery("SELECT OBJECT_DEFINITION(OBJECT_ID(@VWEX_viewNameSchemaQualified)) AS ddl;",
            new Dictionary<string, object>
            {
                {"VWEX_viewNameSchemaQualified", SqlServerQueryUtils.GetSchemaQualifiedName(objectSelector)},
            });
    }

    /// <summary>
    /// Yields an empty sequence instead of throwing, so a request for materialized views produces
    /// no queries and no exception, unlike the unsupported kinds below.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetMaterializedViewDefinitionQueries(ObjectSelector objectSelector) => [];

    /// <summary>
    /// Reads sys.sql_modules for objects of type P only. A name that resolves to nothing, or to
    /// another object type, returns zero rows, so callers must handle an empty result rather than a
    /// NULL ddl.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetProcedureDefinitionQuery(ObjectSelector objectSelector)
    {
        // OBJECT_ID resolves a two-part name in the connection's current database, so the lookup
        // depends on that database context.
        yield return new ParameterizedQuery(
            @"DECLARE @ProcedureCompleteName NVARCHAR(MAX) = @SPEX_procedureNameSchemaQualified;
SELECT
    sm.definition AS ddl
FROM
    sys.sql_modules sm
JOIN
    sys.objects o ON sm.object_id = o.object_id
WHERE
    o.type = 'P'
    AND O.object_id = OBJECT_ID(@ProcedureCompleteName);",
            new Dictionary<string, object>
            {
                {"SPEX_procedureNameSchemaQualified", SqlServerQueryUtils.GetSchemaQualifiedName(objectSelector)}
            }
        );
    }

    /// <summary>
    /// Uses the same lookup as procedures but accepts the function type codes FN (scalar), IF
    /// (inline table-valued) and TF (multi-statement table-valued). Any other type code, such as FS
    /// or FT for CLR functions, returns no row.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetFunctionDefinitionQuery(ObjectSelector objectSelector)
    {
        yield return new ParameterizedQuery(
 @"DECLARE @FunctionCompleteName NVARCHAR(MAX) = @FNEX_functionNameSchemaQualified;
SELECT
    sm.definition AS ddl
FROM
    sys.sql_modules sm
JOIN
    sys.objects o ON sm.object_id = o.object_id
WHERE
    o.type IN ('FN', 'IF', 'TF')
    AND O.object_id = OBJECT_ID(@FunctionCompleteName);",
            new Dictionary<string, object>
            {
                {"FNEX_functionNameSchemaQualified", SqlServerQueryUtils.GetSchemaQualifiedName(objectSelector)}
            }
        );
    }

    /// <summary>
    /// Rebuilds a sequence with its type, start, increment, bounds, cycle and cache options, then
    /// appends ALTER SEQUENCE ... RESTART WITH current_value so a recreated sequence continues from
    /// the source's current value. Lookup is by name through PARSENAME, not OBJECT_ID: a one-part
    /// name leaves in_schema NULL and matches that name in any schema.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetSequenceDefinitionQuery(ObjectSelector objectSelector)
    {
        // SELECT @DDL = ... FROM s leaves @DDL as '' when no row matches, which triggers the
        // not-found comment. If a name-only input matches in several schemas, the variable holds
        // the text built from one of those rows. A cached sequence with a NULL cache_size prints a
        // bare CACHE, while cache_size 50 prints CACHE 50.
        yield return new ParameterizedQuery(
    @"DECLARE @DDL NVARCHAR(MAX) = '';

WITH p AS (
    SELECT
        PARSENAME(@SQEX_sequenceNameSchemaQualified, 2) AS in_schema,  -- schema
        PARSENAME(@SQEX_sequenceNameSchemaQualified, 1) AS in_name     -- object
),
s AS (
    SELECT
        seq.*,
        o.name   AS sequence_name,
        sch.name AS schema_name,
        ty.name  AS type_name
    FROM sys.sequences AS seq
    JOIN sys.objects   AS o   ON o.object_id     = seq.object_id
    JOIN sys.schemas   AS sch ON sch.schema_id   = o.schema_id
    JOIN sys.types     AS ty  ON ty.user_type_id = seq.user_type_id
    CROSS JOIN p
    WHERE o.name = p.in_name
      AND (p.in_schema IS NULL OR sch.name = p.in_schema)   -- support name-only or schema.name
)
SELECT @DDL =
    CONCAT(
        'CREATE SEQUENCE ', QUOTENAME(schema_name), '.', QUOTENAME(sequence_name), CHAR(10),
        '    AS ', type_name,
        CASE WHEN type_name IN ('decimal', 'numeric')
             THEN CONCAT('(', CAST(precision AS varchar(10)), ',', CAST(scale AS varchar(10)), ')')
             ELSE '' 
        END, CHAR(10),
        '    START WITH ',   CAST(start_value   AS varchar(50)), CHAR(10),
        '    INCREMENT BY ', CAST([increment]   AS varchar(50)), CHAR(10),
        '    MINVALUE ',     CAST(minimum_value AS varchar(50)), CHAR(10),
        '    MAXVALUE ',     CAST(maximum_value AS varchar(50)), CHAR(10),
        '    ', CASE WHEN is_cycling = 1 THEN 'CYCLE' ELSE 'NO CYCLE' END, CHAR(10),
        '    ',
        CASE WHEN is_cached = 1
             THEN CONCAT('CACHE', CASE WHEN cache_size IS NULL THEN '' ELSE ' ' + CAST(cache_size AS varchar(50)) END)
             ELSE 'NO CACHE'
        END,
        CHAR(10), CHAR(10),
        'ALTER SEQUENCE ', QUOTENAME(schema_name), '.', QUOTENAME(sequence_name),
        ' RESTART WITH ', CAST(current_value AS varchar(50))
    )
FROM s;

IF @DDL IS NULL OR @DDL = ''
BEGIN
    SELECT @DDL =
        '/* Sequence not found in ' + QUOTENAME(DB_NAME()) +
        '. Checked name: ' + COALESCE(PARSENAME(@SQEX_sequenceNameSchemaQualified,2) + '.', '') +
        PARSENAME(@SQEX_sequenceNameSchemaQualified,1) +
        '. Verify database context, schema, permissions, and spelling. */';
END

SELECT @DDL AS ddl;",
    new Dictionary<string, object>
    {
        {"SQEX_sequenceNameSchemaQualified", SqlServerQueryUtils.GetSchemaQualifiedName(objectSelector)}
    }
);
    }

    /// <summary>
    /// Rebuilds a user-defined table type as CREATE TYPE [schema].[name] AS TABLE. Unlike the table
    /// query, it finds the type by name in sys.table_types and scopes the constraint CTEs by
    /// joining tt. It also quotes every column with QUOTENAME, emits alias-typed columns as
    /// [schema].[alias], and drops default constraint names.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetTableTypeDefinitionQuery(ObjectSelector objectSelector)
    {
        // Joins the column lines with ", \n" and indents each by four spaces, giving "    Id int
        // NOT NULL, \n    Name nvarchar(50) NULL". COLLATE DATABASE_DEFAULT gives every item one
        // collation for the aggregation.
        var colAggOriginal = SqlServerQueryUtils.XmlPathConcat("'    ' + col_ddl COLLATE DATABASE_DEFAULT", "FROM col_list ORDER BY column_id", ", \n");

        // COALESCE sets identity seed and increment to 1 when sys.identity_columns has no value,
        // printing IDENTITY(1,1). The final SELECT @DDL = CONCAT(...) FROM tt assigns once per
        // matching type. With no match @DDL stays '' and the not-found comment is returned. Here
        // decimal(10,2) prints without the space after the comma that the table query adds.
        string query = $@"DECLARE @DDL NVARCHAR(MAX) = '';

WITH p AS (
    SELECT
        PARSENAME(@TTEX_tableTypeNameSchemaQualified, 2) AS in_schema,  -- schema
        PARSENAME(@TTEX_tableTypeNameSchemaQualified, 1) AS in_name      -- type name
),
tt AS (
    SELECT
        tt.user_type_id,
        tt.type_table_object_id AS obj_id,
        s.name AS schema_name,
        tt.name AS type_name
    FROM sys.table_types AS tt
    JOIN sys.schemas     AS s  ON s.schema_id = tt.schema_id
    CROSS JOIN p
    WHERE tt.is_user_defined = 1
      AND tt.name = p.in_name
      AND (p.in_schema IS NULL OR s.name = p.in_schema)
),
cols AS (
    SELECT
        c.column_id,
        c.name AS column_name,
        t.name AS base_type_name,
        t.is_user_defined AS is_alias_type,
        ts.name AS base_type_schema,
        c.max_length,
        c.precision,
        c.scale,
        c.is_nullable,
        c.is_identity,
        ic.seed_value,
        ic.increment_value,
        c.collation_name,
        dc.definition AS default_definition,
        c.is_computed,
        cc.is_persisted,
        cc.definition AS computed_definition
    FROM tt
    JOIN sys.columns               AS c  ON c.object_id = tt.obj_id
    JOIN sys.types                 AS t  ON t.user_type_id = c.user_type_id
    LEFT JOIN sys.schemas          AS ts ON ts.schema_id = t.schema_id
    LEFT JOIN sys.identity_columns AS ic ON ic.object_id = c.object_id AND ic.column_id = c.column_id
    LEFT JOIN sys.default_constraints AS dc ON dc.object_id = c.default_object_id
    LEFT JOIN sys.computed_columns   AS cc ON cc.object_id = c.object_id AND cc.column_id = c.column_id
),
col_list AS (
    SELECT
        cols.column_id,
        /* Force a single collation for downstream aggregation */
        CAST(CONCAT(
            QUOTENAME(cols.column_name), ' ',
            CASE
            /* A computed column has no type, collation, identity or default of its own: it is
               `name AS (definition)`, and only a PERSISTED one may carry NOT NULL (as in
               GetTableDefinitionQuery). Emitting its type instead drops the formula. */
            WHEN cols.is_computed = 1
            THEN CONCAT('AS ', cols.computed_definition,
                        CASE WHEN cols.is_persisted = 1
                             THEN ' PERSISTED' + CASE WHEN cols.is_nullable = 0 THEN ' NOT NULL' ELSE '' END
                             ELSE '' END)
            ELSE CONCAT(
            CASE
                WHEN cols.is_alias_type = 1 AND cols.base_type_schema IS NOT NULL
                    THEN QUOTENAME(cols.base_type_schema) + '.' + QUOTENAME(cols.base_type_name)
                WHEN cols.base_type_name IN ('char','varchar','binary','varbinary')
                    THEN cols.base_type_name + '(' + CASE WHEN cols.max_length = -1 THEN 'MAX'
                                                          ELSE CAST(cols.max_length AS varchar(10)) END + ')'
                WHEN cols.base_type_name IN ('nchar','nvarchar')
                    THEN cols.base_type_name + '(' + CASE WHEN cols.max_length = -1 THEN 'MAX'
                                                          ELSE CAST(cols.max_length/2 AS varchar(10)) END + ')'
                WHEN cols.base_type_name IN ('decimal','numeric')
                    THEN cols.base_type_name + '(' + CAST(cols.precision AS varchar(10)) + ',' + CAST(cols.scale AS varchar(10)) + ')'
                WHEN cols.base_type_name IN ('datetime2','datetimeoffset','time')
                    THEN cols.base_type_name + '(' + CAST(cols.scale AS varchar(10)) + ')'
                ELSE cols.base_type_name
            END,
            CASE WHEN cols.collation_name IS NOT NULL
                      AND cols.base_type_name IN ('char','varchar','nchar','nvarchar','text','ntext')
                 THEN ' COLLATE ' + cols.collation_name ELSE '' END,
            CASE WHEN cols.is_identity = 1
                 THEN ' IDENTITY(' + CAST(COALESCE(cols.seed_value,1) AS varchar(50))
                      + ',' + CAST(COALESCE(cols.increment_value,1) AS varchar(50)) + ')'
                 ELSE '' END,
            CASE WHEN cols.is_nullable = 1 THEN ' NULL' ELSE ' NOT NULL' END,
            CASE WHEN cols.default_definition IS NOT NULL
                 THEN ' DEFAULT ' + cols.default_definition ELSE '' END
            )
            END
        ) AS NVARCHAR(MAX)) COLLATE DATABASE_DEFAULT AS col_ddl
    FROM cols
),
pk_uc AS (
    SELECT
        i.name AS constraint_name,
        CASE WHEN i.is_primary_key = 1 THEN 'PRIMARY KEY' ELSE 'UNIQUE' END AS constraint_type,
        i.type_desc AS index_type_desc,
        {KeyListAggregation} AS key_list
    FROM tt
    JOIN sys.indexes AS i ON i.object_id = tt.obj_id AND (i.is_primary_key = 1 OR i.is_unique_constraint = 1)
),
chk AS (
    SELECT cc.name AS constraint_name, cc.definition
    FROM tt
    JOIN sys.check_constraints AS cc ON cc.parent_object_id = tt.obj_id
),
col_list_agg AS (
    SELECT {colAggOriginal} AS cols_block
),
constraints_agg AS (
    SELECT {KeysBlockAggregation} AS keys_block
),
checks_agg AS (
    SELECT {ChecksBlockAggregation} AS checks_block
)
SELECT @DDL =
    CONCAT(
        'CREATE TYPE ', QUOTENAME(tt.schema_name), '.', QUOTENAME(tt.type_name), ' AS TABLE', CHAR(10),
        '(', CHAR(10),
        (SELECT cols_block FROM col_list_agg),
        COALESCE((SELECT keys_block FROM constraints_agg), ''),
        COALESCE((SELECT checks_block FROM checks_agg), ''),
        CHAR(10), ')'
    )
FROM tt;

IF @DDL IS NULL OR @DDL = ''
BEGIN
    SELECT @DDL =
        '/* Table type not found in ' + QUOTENAME(DB_NAME()) +
        '. Checked name: ' + COALESCE(PARSENAME(@TTEX_tableTypeNameSchemaQualified,2) + '.', '') +
        PARSENAME(@TTEX_tableTypeNameSchemaQualified,1) + '. */';
END

SELECT @DDL AS ddl;";

        // PARSENAME in the SQL splits this schema-qualified value back into schema and type name.
        yield return new ParameterizedQuery(query, new Dictionary<string, object>
        {
            {"TTEX_tableTypeNameSchemaQualified", SqlServerQueryUtils.GetSchemaQualifiedName(objectSelector)}
        });
    }

    public IEnumerable<ParameterizedQuery> GetAliasTypeDefinitionQuery(ObjectSelector objectSelector)
    {
        // bt.is_user_defined = 0 keeps only built-in types on the base side, and t.is_table_type =
        // 0 excludes table types, which share sys.types.
        yield return new ParameterizedQuery(
 @"DECLARE @AliasTypeCompleteName NVARCHAR(MAX) = @ATEX_aliasTypeNameSchemaQualified;
DECLARE @DDL NVARCHAR(MAX);

SELECT @DDL =
    CONCAT(
        'CREATE TYPE ',
        QUOTENAME(SCHEMA_NAME(t.schema_id)), '.', QUOTENAME(t.name),
        ' FROM ',
        UPPER(bt.name),
        CASE
            WHEN bt.name IN ('char','varchar','binary','varbinary')
                THEN '(' + CASE WHEN t.max_length = -1 THEN 'MAX' ELSE CAST(t.max_length AS VARCHAR(10)) END + ')'
            WHEN bt.name IN ('nchar','nvarchar')
                THEN '(' + CASE WHEN t.max_length = -1 THEN 'MAX' ELSE CAST(t.max_length / 2 AS VARCHAR(10)) END + ')'
            WHEN bt.name IN ('decimal','numeric')
                THEN '(' + CAST(t.precision AS VARCHAR(10)) + ',' + CAST(t.scale AS VARCHAR(10)) + ')'
            WHEN bt.name IN ('datetime2','datetimeoffset','time')
                THEN '(' + CAST(t.scale AS VARCHAR(10)) + ')'
            WHEN bt.name IN ('float')
                THEN CASE WHEN t.precision <> 53 THEN '(' + CAST(t.precision AS VARCHAR(10)) + ')' ELSE '' END
            ELSE ''
        END,
        CASE WHEN t.is_nullable = 1 THEN ' NULL' ELSE ' NOT NULL' END,
        ';'
    )
FROM sys.types AS t
JOIN sys.types AS bt ON t.system_type_id = bt.user_type_id AND bt.is_user_defined = 0
WHERE t.is_user_defined = 1
  AND t.is_table_type = 0
  AND SCHEMA_NAME(t.schema_id) = PARSENAME(@AliasTypeCompleteName, 2)
  AND t.name = PARSENAME(@AliasTypeCompleteName, 1);

SELECT @DDL AS ddl;",
        new Dictionary<string, object>
        {
            {"ATEX_aliasTypeNameSchemaQualified", SqlServerQueryUtils.GetSchemaQualifiedName(objectSelector)}
        }
    );
    }

    /// <summary>
    /// Returns stored module text for objects of type TR. The query returns zero rows when the name
    /// resolves to nothing or to a non-trigger.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetTriggerDefinitionQuery(ObjectSelector objectSelector)
    {
        yield return new ParameterizedQuery(
                @"DECLARE @TriggerCompleteName NVARCHAR(MAX) = @TRGEX_triggerNameSchemaQualified;
SELECT
    sm.definition AS ddl
FROM
    sys.sql_modules sm
JOIN
    sys.objects o ON sm.object_id = o.object_id
WHERE
    o.type = 'TR'
    AND O.object_id = OBJECT_ID(@TriggerCompleteName);",
                new Dictionary<string, object>
                {
                    {"TRGEX_triggerNameSchemaQualified", SqlServerQueryUtils.GetSchemaQualifiedName(objectSelector)}
                }
            );
    }

    /// <summary>
    /// These methods contain no yield, so the NotSupportedException is thrown at the call itself
    /// rather than on first enumeration. The same holds for the other unsupported kinds below.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetMacroDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new System.NotSupportedException("SQL Server does not support macros.");
    }

    public IEnumerable<ParameterizedQuery> GetPackageDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new System.NotSupportedException("SQL Server does not support package DDL extraction.");
    }

    public IEnumerable<ParameterizedQuery> GetSynonymDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new System.NotSupportedException("SQL Server does not support synonym DDL extraction.");
    }

    /// <summary>
    /// Alias and table types are extracted by GetAliasTypeDefinitionQuery and
    /// GetTableTypeDefinitionQuery; only this general user-type entry point throws.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetUserTypeDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new System.NotSupportedException("SQL Server does not support user type DDL extraction.");
    }

    public IEnumerable<ParameterizedQuery> GetJoinIndexDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new System.NotSupportedException("SQL Server does not support join index DDL extraction.");
    }

    // Shared aggregation building blocks
    static readonly string KeyListAggregation = SqlServerQueryUtils.XmlPathConcat(
            "CAST(QUOTENAME(c.name) + CASE WHEN ic.is_descending_key = 1 THEN ' DESC' ELSE ' ASC' END AS NVARCHAR(4000)) COLLATE DATABASE_DEFAULT",
            "FROM sys.index_columns AS ic\n" +
            "JOIN sys.columns AS c ON c.object_id = ic.object_id AND c.column_id = ic.column_id\n" +
            "WHERE ic.object_id = i.object_id AND ic.index_id = i.index_id AND ic.is_included_column = 0\n" +
            "ORDER BY ic.key_ordinal",
            ", "
        );
    /// <summary>
    /// Builds PRIMARY KEY and UNIQUE lines from a CTE that must be named pk_uc, with
    /// constraint_name, constraint_type, index_type_desc and key_list, ordered by constraint name.
    /// key_list comes from KeyListAggregation, which correlates to the sys.indexes alias i and
    /// lists key columns in key_ordinal order with ASC or DESC. The separator is empty because each
    /// item starts with ", " and a newline, e.g. ", \n    CONSTRAINT [PK_T] PRIMARY KEY CLUSTERED
    /// ([Id] ASC)".
    /// </summary>
    static readonly string KeysBlockAggregation = SqlServerQueryUtils.XmlPathConcat(
            "CAST(\n    ', ' + CHAR(10) +\n    '    CONSTRAINT ' + QUOTENAME(pk_uc.constraint_name) + ' ' +\n    pk_uc.constraint_type + ' ' +\n    CASE WHEN pk_uc.index_type_desc IN ('CLUSTERED','NONCLUSTERED') THEN pk_uc.index_type_desc + ' ' ELSE '' END +\n    '(' + pk_uc.key_list + ')'\nAS NVARCHAR(MAX)) COLLATE DATABASE_DEFAULT",
            "FROM pk_uc ORDER BY pk_uc.constraint_name",
            ""
        );
    /// <summary>
    /// Builds check constraints from a CTE that must be named chk, ordered by name. Each item is
    /// prefixed like the key block, so both blocks chain after the column list. Both callers wrap
    /// the block in COALESCE(..., ''), so a table without checks adds nothing.
    /// </summary>
    static readonly string ChecksBlockAggregation = SqlServerQueryUtils.XmlPathConcat(
            "CAST(\n    ', ' + CHAR(10) +\n    '    CONSTRAINT ' + QUOTENAME(chk.constraint_name) + ' CHECK ' + chk.definition\nAS NVARCHAR(MAX)) COLLATE DATABASE_DEFAULT",
            "FROM chk ORDER BY chk.constraint_name",
            ""
        );
}
