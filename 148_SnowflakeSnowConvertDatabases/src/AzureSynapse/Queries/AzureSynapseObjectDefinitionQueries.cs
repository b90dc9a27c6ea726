using System.Collections.Generic;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Core.Queries;
using Snowflake.SnowConvert.Databases.SqlServer.Utils;
using Microsoft.Extensions.Logging;
using System;
using Snowflake.SnowConvert.Databases.Core.Identifiers;
using Snowflake.SnowConvert.Databases.Core;

namespace Snowflake.SnowConvert.Databases.AzureSynapse.Queries;

/// <summary>
/// Azure Synapse dedicated SQL pool (data warehouse) object definition queries.
/// Azure Synapse is built on SQL Server, so these queries mirror the SQL Server
/// object definition queries. Azure Synapse does NOT support sequences, table types,
/// alias types, or CLR types, so requests for those throw NotSupportedException.
/// </summary>
public class AzureSynapseObjectDefinitionQueries : IObjectDefinitionQueries
{
    /// <summary>
    /// Gets the CREATE DATABASE statement for an Azure Synapse data warehouse
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetDatabaseDefinitionQuery(ObjectSelector objectSelector)
    {
        // The name is passed as a bound parameter and quoted with QUOTENAME inside the query, so
        // it is never spliced into the SQL text here.
        var databaseName = objectSelector.ObjectName;

        // If no database matches, @Collation stays NULL and the statement is still produced, only
        // without a COLLATE clause.
        yield return new ParameterizedQuery(@"DECLARE @DatabaseName NVARCHAR(128) = @DBEX_databaseName;
DECLARE @Collation NVARCHAR(128);

SELECT @Collation = collation_name
FROM sys.databases
WHERE name = @DatabaseName;

SELECT 'CREATE DATABASE ' + QUOTENAME(@DatabaseName) +
       CASE WHEN @Collation IS NOT NULL THEN ' COLLATE ' + @Collation ELSE '' END +
       ';' AS ddl;", new Dictionary<string, object>
        {
            { "DBEX_databaseName", databaseName }
        });
    }

    /// <summary>
    /// Gets the CREATE SCHEMA statement for an Azure Synapse schema
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetSchemaDefinitionQuery(ObjectSelector objectSelector)
    {
        // This is the bare schema name; the query quotes it with QUOTENAME in the CREATE SCHEMA text.
        var schemaName = objectSelector.ObjectName;

        // A schema with no matching principal still yields a statement, only without
        // AUTHORIZATION.
        yield return new ParameterizedQuery(@"DECLARE @SchemaName NVARCHAR(128) = @SHEX_schemaName;
DECLARE @SchemaOwner NVARCHAR(128);
SELECT @SchemaOwner = dp.name
FROM sys.schemas s
JOIN sys.database_principals dp ON s.principal_id = dp.principal_id
WHERE s.name = @SchemaName;
SELECT 'CREATE SCHEMA ' + QUOTENAME(@SchemaName) +
       CASE WHEN @SchemaOwner IS NOT NULL THEN ' AUTHORIZATION ' + QUOTENAME(@SchemaOwner) ELSE '' END +
       ';' AS ddl;", new Dictionary<string, object>
        {
            { "SHEX_schemaName", schemaName }
        });
    }

    /// <summary>
    /// Gets the table definition from Azure Synapse dedicated SQL pool.
    /// Uses a simplified DDL reconstruction based on sys catalog views.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetTableDefinitionQuery(ObjectSelector objectSelector)
    {
        // OBJECT_ID in the query parses this schema-qualified name, so it has to be a name that
        // resolves in the current database.
        var schemaQualifiedName = SqlServerQueryUtils.GetSchemaQualifiedName(objectSelector);

        // A name that does not resolve returns a comment naming the database and the parsed parts
        // rather than no rows. The column list goes into a ROUND_ROBIN heap temp table and is then
        // joined by a numbered loop. Lengths for nchar and nvarchar are halved because max_length
        // counts bytes, so nvarchar(50) has max_length 100 and prints as 50, and -1 prints as MAX.
        yield return new ParameterizedQuery(@"DECLARE @DDL NVARCHAR(MAX) = '';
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
    CREATE TABLE #col_lines
    WITH (DISTRIBUTION = ROUND_ROBIN, HEAP)
    AS
    SELECT
        ROW_NUMBER() OVER (ORDER BY c.column_id) AS rn,
        '    ' + QUOTENAME(c.name) + ' ' +
            CASE
                WHEN t.name IN ('char', 'varchar', 'binary', 'varbinary')
                    THEN t.name + '(' +
                         CASE WHEN c.max_length = -1 THEN 'MAX' ELSE CAST(c.max_length AS VARCHAR) END + ')'
                WHEN t.name IN ('nchar', 'nvarchar')
                    THEN t.name + '(' +
                         CASE WHEN c.max_length = -1 THEN 'MAX' ELSE CAST(c.max_length / 2 AS VARCHAR) END + ')'
                WHEN t.name IN ('decimal', 'numeric')
                    THEN t.name + '(' + CAST(c.precision AS VARCHAR) + ', ' + CAST(c.scale AS VARCHAR) + ')'
                WHEN t.name IN ('datetime2', 'datetimeoffset', 'time')
                    THEN t.name + '(' + CAST(c.scale AS VARCHAR) + ')'
                ELSE t.name
            END +
            CASE WHEN c.collation_name IS NOT NULL AND t.name IN ('char', 'varchar', 'nchar', 'nvarchar', 'text', 'ntext')
                 THEN ' COLLATE ' + c.collation_name ELSE '' END +
            CASE WHEN c.is_nullable = 0 THEN ' NOT NULL' ELSE ' NULL' END AS line
    FROM sys.columns c
    JOIN sys.types t ON c.user_type_id = t.user_type_id
    WHERE c.object_id = @obj_id;

    DECLARE @col_ddl NVARCHAR(MAX) = '';
    DECLARE @i INT = 1;
    DECLARE @n INT = (SELECT COUNT(*) FROM #col_lines);
    WHILE @i <= @n
    BEGIN
        SET @col_ddl = @col_ddl + (SELECT line FROM #col_lines WHERE rn = @i) +
                       CASE WHEN @i < @n THEN ',' + CHAR(10) ELSE '' END;
        SET @i = @i + 1;
    END

    DROP TABLE #col_lines;

    SET @DDL = 'CREATE TABLE ' + @TableCompleteName + ' (' + CHAR(10) +
               @col_ddl + CHAR(10) + ')';
END

SELECT @DDL AS ddl;", new Dictionary<string, object>
        {
            { "TBEX_tableNameSchemaQualified", schemaQualifiedName }
        });
    }

    /// <summary>
    /// Gets the view definition from Azure Synapse dedicated SQL pool
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetViewDefinitionQuery(ObjectSelector objectSelector)
    {
        // The query matches only type 'V', so a name that resolves to some other kind of object
        // returns no rows.
        var schemaQualifiedName = SqlServerQueryUtils.GetSchemaQualifiedName(objectSelector);

        yield return new ParameterizedQuery(@"DECLARE @ViewCompleteName NVARCHAR(MAX) = @VWEX_viewNameSchemaQualified;
SELECT
    sm.definition AS ddl
FROM
    sys.sql_modules sm
JOIN
    sys.objects o ON sm.object_id = o.object_id
WHERE
    o.type = 'V'
    AND o.object_id = OBJECT_ID(@ViewCompleteName);", new Dictionary<string, object>
        {
            { "VWEX_viewNameSchemaQualified", schemaQualifiedName }
        });
    }

    /// <summary>
    /// Azure Synapse does not support materialized views
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetMaterializedViewDefinitionQueries(ObjectSelector objectSelector)
    {
        // Yields nothing instead of throwing, so callers get an empty sequence for this kind.
        yield break;
    }

    /// <summary>
    /// Gets the procedure definition from Azure Synapse dedicated SQL pool
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetProcedureDefinitionQuery(ObjectSelector objectSelector)
    {
        // Only type 'P' matches, and a missing procedure gives an empty result rather than a
        // comment.
        var schemaQualifiedName = SqlServerQueryUtils.GetSchemaQualifiedName(objectSelector);

        yield return new ParameterizedQuery(@"DECLARE @ProcedureCompleteName NVARCHAR(MAX) = @SPEX_procedureNameSchemaQualified;
SELECT
    sm.definition AS ddl
FROM
    sys.sql_modules sm
JOIN
    sys.objects o ON sm.object_id = o.object_id
WHERE
    o.type = 'P'
    AND o.object_id = OBJECT_ID(@ProcedureCompleteName);", new Dictionary<string, object>
        {
            { "SPEX_procedureNameSchemaQualified", schemaQualifiedName }
        });
    }

    /// <summary>
    /// Gets the function definition from Azure Synapse dedicated SQL pool
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetFunctionDefinitionQuery(ObjectSelector objectSelector)
    {
        // Covers scalar ('FN'), inline table ('IF') and multi-statement table ('TF') functions;
        // any other module type returns no rows.
        var schemaQualifiedName = SqlServerQueryUtils.GetSchemaQualifiedName(objectSelector);

        yield return new ParameterizedQuery(@"DECLARE @FunctionCompleteName NVARCHAR(MAX) = @FNEX_functionNameSchemaQualified;
SELECT
    sm.definition AS ddl
FROM
    sys.sql_modules sm
JOIN
    sys.objects o ON sm.object_id = o.object_id
WHERE
    o.type IN ('FN', 'IF', 'TF')
    AND o.object_id = OBJECT_ID(@FunctionCompleteName);", new Dictionary<string, object>
        {
            { "FNEX_functionNameSchemaQualified", schemaQualifiedName }
        });
    }

    /// <summary>
    /// Gets the external table definition from Azure Synapse dedicated SQL pool
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetExternalTableDefinitionQuery(ObjectSelector objectSelector)
    {
        // The name is resolved with OBJECT_ID, but the emitted statement is rebuilt from the
        // catalog names with QUOTENAME and not from this input.
        var schemaQualifiedName = SqlServerQueryUtils.GetSchemaQualifiedName(objectSelector);

        // The inner joins need both a data source and a file format. If either is missing, the
        // variables stay NULL and the concatenated statement comes out NULL. Unlike the plain
        // table query, no COLLATE clause is added.
        yield return new ParameterizedQuery(@"DECLARE @TableCompleteName NVARCHAR(MAX) = @ETEX_externalTableNameSchemaQualified;
DECLARE @obj_id INT = OBJECT_ID(@TableCompleteName);
DECLARE @DDL NVARCHAR(MAX) = '';

IF @obj_id IS NULL
BEGIN
    SELECT @DDL = '/* External table not found: ' + @TableCompleteName + ' */';
END
ELSE
BEGIN
    DECLARE @schema_name NVARCHAR(128);
    DECLARE @table_name NVARCHAR(128);
    DECLARE @location NVARCHAR(MAX);
    DECLARE @data_source_name NVARCHAR(128);
    DECLARE @file_format_name NVARCHAR(128);

    SELECT
        @schema_name = s.name,
        @table_name = t.name,
        @location = ext_t.location,
        @data_source_name = eds.name,
        @file_format_name = eff.name
    FROM sys.external_tables AS ext_t
    INNER JOIN sys.objects AS t ON ext_t.object_id = t.object_id
    INNER JOIN sys.schemas AS s ON t.schema_id = s.schema_id
    INNER JOIN sys.external_data_sources AS eds ON ext_t.data_source_id = eds.data_source_id
    INNER JOIN sys.external_file_formats AS eff ON ext_t.file_format_id = eff.file_format_id
    WHERE ext_t.object_id = @obj_id;

    DECLARE @col_ddl NVARCHAR(MAX) = '';
    DECLARE @col_name NVARCHAR(128);
    DECLARE @data_type NVARCHAR(128);
    DECLARE @max_length SMALLINT;
    DECLARE @precision TINYINT;
    DECLARE @scale TINYINT;
    DECLARE @is_nullable BIT;
    DECLARE @first BIT = 1;
    DECLARE @line NVARCHAR(MAX);

    DECLARE col_cursor CURSOR LOCAL FAST_FORWARD FOR
        SELECT c.name, tp.name, c.max_length, c.precision, c.scale, c.is_nullable
        FROM sys.columns c
        JOIN sys.types tp ON c.user_type_id = tp.user_type_id
        WHERE c.object_id = @obj_id
        ORDER BY c.column_id;

    OPEN col_cursor;
    FETCH NEXT FROM col_cursor INTO @col_name, @data_type, @max_length, @precision, @scale, @is_nullable;
    WHILE @@FETCH_STATUS = 0
    BEGIN
        SET @line = '    ' + QUOTENAME(@col_name) + ' ' +
            CASE
                WHEN @data_type IN ('char', 'varchar', 'binary', 'varbinary')
                    THEN @data_type + '(' +
                         CASE WHEN @max_length = -1 THEN 'MAX' ELSE CAST(@max_length AS VARCHAR) END + ')'
                WHEN @data_type IN ('nchar', 'nvarchar')
                    THEN @data_type + '(' +
                         CASE WHEN @max_length = -1 THEN 'MAX' ELSE CAST(@max_length / 2 AS VARCHAR) END + ')'
                WHEN @data_type IN ('decimal', 'numeric')
                    THEN @data_type + '(' + CAST(@precision AS VARCHAR) + ', ' + CAST(@scale AS VARCHAR) + ')'
                WHEN @data_type IN ('datetime2', 'datetimeoffset', 'time')
                    THEN @data_type + '(' + CAST(@scale AS VARCHAR) + ')'
                ELSE @data_type
            END +
            CASE WHEN @is_nullable = 1 THEN ' NULL' ELSE ' NOT NULL' END;

        IF @first = 1
            SET @first = 0;
        ELSE
            SET @col_ddl = @col_ddl + ',' + CHAR(10);

        SET @col_ddl = @col_ddl + @line;

        FETCH NEXT FROM col_cursor INTO @col_name, @data_type, @max_length, @precision, @scale, @is_nullable;
    END

    CLOSE col_cursor;
    DEALLOCATE col_cursor;

    SET @DDL = 'CREATE EXTERNAL TABLE ' + QUOTENAME(@schema_name) + '.' + QUOTENAME(@table_name) + ' (' + CHAR(10) +
               @col_ddl + CHAR(10) + ')' + CHAR(10) +
               'WITH (' + CHAR(10) +
               '    LOCATION = ''' + @location + ''',' + CHAR(10) +
               '    DATA_SOURCE = ' + QUOTENAME(@data_source_name) + ',' + CHAR(10) +
               '    FILE_FORMAT = ' + QUOTENAME(@file_format_name) + CHAR(10) +
               ');';
END

SELECT @DDL AS ddl;", new Dictionary<string, object>
        {
            { "ETEX_externalTableNameSchemaQualified", schemaQualifiedName }
        });
    }

    /// <summary>
    /// Gets the external data source definition from Azure Synapse dedicated SQL pool
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetExternalDataSourceDefinitionQuery(ObjectSelector objectSelector)
    {
        // This is matched against sys.external_data_sources by exact name; no schema is involved.
        var dataSourceName = objectSelector.ObjectName;

        // @DDL starts as '' so that an empty match can be told apart. A found source always yields
        // at least 'CREATE EXTERNAL...', so '' means not found.
        yield return new ParameterizedQuery(@"DECLARE @DataSourceName NVARCHAR(128) = @EDSEX_externalDataSourceName;
DECLARE @DDL NVARCHAR(MAX) = '';

SELECT @DDL =
    'CREATE EXTERNAL DATA SOURCE ' + QUOTENAME(s.name) + CHAR(10) +
    'WITH (' + CHAR(10) +
    '    LOCATION = ''' + s.location + '''' +
    CASE WHEN s.credential_id IS NOT NULL
         THEN ',' + CHAR(10) + '    CREDENTIAL = ' + QUOTENAME(c.name)
         ELSE ''
    END + CHAR(10) +
    ');'
FROM sys.external_data_sources s
LEFT JOIN sys.database_scoped_credentials c ON s.credential_id = c.credential_id
WHERE s.name = @DataSourceName;

IF @DDL = ''
    SELECT '/* External data source not found: ' + @DataSourceName + ' */' AS ddl;
ELSE
    SELECT @DDL AS ddl;", new Dictionary<string, object>
        {
            { "EDSEX_externalDataSourceName", dataSourceName }
        });
    }

    /// <summary>
    /// Gets the external file format definition from Azure Synapse dedicated SQL pool
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetFileFormatDefinitionQuery(ObjectSelector objectSelector)
    {
        // Matched against sys.external_file_formats by name only.
        var fileFormatName = objectSelector.ObjectName;

        // Only format_type 1 (delimited text) gets the extra options; other types emit FORMAT_TYPE
        // alone. A NULL terminator or delimiter is written as an empty quoted string.
        yield return new ParameterizedQuery(@"DECLARE @FileFormatName NVARCHAR(128) = @EFFEX_fileFormatName;
DECLARE @DDL NVARCHAR(MAX) = '';

SELECT @DDL =
    'CREATE EXTERNAL FILE FORMAT ' + QUOTENAME(name) + CHAR(10) +
    'WITH (' + CHAR(10) +
    '    FORMAT_TYPE = ' +
        CASE format_type
            WHEN 1 THEN 'DELIMITEDTEXT'
            WHEN 2 THEN 'PARQUET'
            WHEN 3 THEN 'ORC'
            WHEN 4 THEN 'DELTA'
            ELSE 'UNKNOWN'
        END +
    CASE
        WHEN format_type = 1 THEN
            ',' + CHAR(10) +
            '    FIELD_TERMINATOR = ''' + ISNULL(field_terminator, '') + ''',' + CHAR(10) +
            '    STRING_DELIMITER = ''' + ISNULL(string_delimiter, '') + ''',' + CHAR(10) +
            '    USE_TYPE_DEFAULT = ' + CASE WHEN use_type_default = 1 THEN 'ON' ELSE 'OFF' END + ',' + CHAR(10) +
            '    FIRST_ROW = ' + CAST(first_row AS VARCHAR(10))
        ELSE ''
    END + CHAR(10) +
    ');'
FROM sys.external_file_formats
WHERE name = @FileFormatName;

IF @DDL = ''
    SELECT '/* External file format not found: ' + @FileFormatName + ' */' AS ddl;
ELSE
    SELECT @DDL AS ddl;", new Dictionary<string, object>
        {
            { "EFFEX_fileFormatName", fileFormatName }
        });
    }

    /// <summary>
    /// Azure Synapse dedicated SQL pools do NOT support sequences
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetSequenceDefinitionQuery(ObjectSelector objectSelector)
    {
        // Throws rather than yielding empty, so callers have to check support before they ask for
        // these kinds.
        throw new NotSupportedException("Azure Synapse dedicated SQL pools do not support sequences.");
    }

    /// <summary>
    /// Azure Synapse dedicated SQL pools do NOT support user-defined table types
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetTableTypeDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotSupportedException("Azure Synapse dedicated SQL pools do not support table types.");
    }

    /// <summary>
    /// Azure Synapse dedicated SQL pools do NOT support alias types
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetAliasTypeDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotSupportedException("Azure Synapse dedicated SQL pools do not support alias types.");
    }

    /// <summary>
    /// Azure Synapse dedicated SQL pools do NOT support triggers
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetTriggerDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotSupportedException("Azure Synapse dedicated SQL pools do not support triggers.");
    }

    /// <summary>
    /// Azure Synapse does NOT support macros
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetMacroDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotSupportedException("Azure Synapse does not support macros.");
    }

    /// <summary>
    /// Azure Synapse does NOT support package DDL extraction
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetPackageDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotSupportedException("Azure Synapse does not support package DDL extraction.");
    }

    /// <summary>
    /// Azure Synapse does NOT support synonym DDL extraction
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetSynonymDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotSupportedException("Azure Synapse does not support synonym DDL extraction.");
    }

    /// <summary>
    /// Azure Synapse does NOT support user type DDL extraction
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetUserTypeDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotSupportedException("Azure Synapse does not support user type DDL extraction.");
    }

    /// <summary>
    /// Azure Synapse does NOT support join index DDL extraction
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetJoinIndexDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotSupportedException("Azure Synapse does not support join index DDL extraction.");
    }
}
