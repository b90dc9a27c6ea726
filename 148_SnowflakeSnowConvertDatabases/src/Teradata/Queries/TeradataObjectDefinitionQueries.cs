/*
 * Builds the Teradata queries that fetch the DDL for one selected object, each returned as a
 * one-element sequence of raw-SQL ParameterizedQuery. Databases and schemas are rebuilt from
 * DBC.DatabasesV by concatenating CREATE text in SQL. Tables, views, procedures, functions, macros
 * and join indexes use SHOW on a quoted database.object name taken from the selector's
 * ParentSchema and ObjectName. Kinds Teradata lacks throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Queries;
using Snowflake.SnowConvert.Databases.Core;

namespace Snowflake.SnowConvert.Databases.Teradata.Queries;

public class TeradataObjectDefinitionQueries : IObjectDefinitionQueries
{
    /// <summary>
    /// This is an iterator method, so selector validation and query building run only when the
    /// caller enumerates the result, not at the call itself.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetDatabaseDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectName(objectSelector);

        var safeDbName = EscapeLiteral(objectSelector.ObjectName);
        // The server assembles the DDL with FROM DBC and a fixed PERM of 100000000; for SALES it
        // yields CREATE DATABASE SALES FROM DBC AS PERM = 100000000;. The name is matched exactly
        // after trimming, with no uppercasing.
        var script = $"""
            SELECT 'CREATE DATABASE ' || TRIM(T1.DatabaseName) || ' FROM DBC AS PERM = 100000000;' AS ddl
            FROM DBC.DatabasesV T1
            WHERE TRIM(T1.DatabaseName) = '{safeDbName}'
            """;
        yield return ParameterizedQuery.FromRawSql(script);
    }

    public IEnumerable<ParameterizedQuery> GetSchemaDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectName(objectSelector);

        // Teradata doesn't have real schemas, only databases
        var safeDbName = EscapeLiteral(objectSelector.ObjectName);
        var script = $"""
            SELECT '/* <sc-schema> ' || TRIM(T1.DatabaseName) || ' </sc-schema> */ CREATE SCHEMA ' || TRIM(T1.DatabaseName) || ';' AS ddl
            FROM DBC.DatabasesV T1
            WHERE TRIM(T1.DatabaseName) = '{safeDbName}'
            """;
        yield return ParameterizedQuery.FromRawSql(script);
    }

    public IEnumerable<ParameterizedQuery> GetTableDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);

        // ParentSchema holds the Teradata database that contains the object.
        var qualifiedName = GetQualifiedObjectName(objectSelector.ParentSchema, objectSelector.ObjectName);
        yield return ParameterizedQuery.FromRawSql($"SHOW TABLE {qualifiedName};");
    }

    public IEnumerable<ParameterizedQuery> GetViewDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);

        var qualifiedName = GetQualifiedObjectName(objectSelector.ParentSchema, objectSelector.ObjectName);
        yield return ParameterizedQuery.FromRawSql($"SHOW VIEW {qualifiedName};");
    }

    /// <summary>
    /// These bodies have no yield, so they throw as soon as they are called rather than on
    /// enumeration.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetMaterializedViewDefinitionQueries(ObjectSelector objectSelector)
    {
        // Teradata does not have materialized views
        throw new NotSupportedException("Teradata does not support materialized views.");
    }

    public IEnumerable<ParameterizedQuery> GetProcedureDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);

        var qualifiedName = GetQualifiedObjectName(objectSelector.ParentSchema, objectSelector.ObjectName);
        yield return ParameterizedQuery.FromRawSql($"SHOW PROCEDURE {qualifiedName};");
    }

    public IEnumerable<ParameterizedQuery> GetFunctionDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);

        var qualifiedName = GetQualifiedObjectName(objectSelector.ParentSchema, objectSelector.ObjectName);
        yield return ParameterizedQuery.FromRawSql($"SHOW FUNCTION {qualifiedName};");
    }

    public IEnumerable<ParameterizedQuery> GetSequenceDefinitionQuery(ObjectSelector objectSelector)
    {
        // Teradata does not have sequences
        throw new NotSupportedException("Teradata does not support sequences.");
    }

    public IEnumerable<ParameterizedQuery> GetTableTypeDefinitionQuery(ObjectSelector objectSelector)
    {
        // Teradata does not have table types
        throw new NotSupportedException("Teradata does not support table types.");
    }

    public IEnumerable<ParameterizedQuery> GetAliasTypeDefinitionQuery(ObjectSelector objectSelector) =>
        throw new NotSupportedException("Teradata does not support alias type DDL extraction.");

    public IEnumerable<ParameterizedQuery> GetTriggerDefinitionQuery(ObjectSelector objectSelector) =>
        throw new NotSupportedException("Teradata trigger extraction is not yet implemented.");

    public IEnumerable<ParameterizedQuery> GetMacroDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);

        var qualifiedName = GetQualifiedObjectName(objectSelector.ParentSchema, objectSelector.ObjectName);
        yield return ParameterizedQuery.FromRawSql($"SHOW MACRO {qualifiedName};");
    }

    public IEnumerable<ParameterizedQuery> GetPackageDefinitionQuery(ObjectSelector objectSelector) =>
        throw new NotSupportedException("Teradata does not support package DDL extraction.");

    public IEnumerable<ParameterizedQuery> GetSynonymDefinitionQuery(ObjectSelector objectSelector) =>
        throw new NotSupportedException("Teradata does not support synonym DDL extraction.");

    public IEnumerable<ParameterizedQuery> GetUserTypeDefinitionQuery(ObjectSelector objectSelector) =>
        throw new NotSupportedException("Teradata does not support user type DDL extraction.");

    public IEnumerable<ParameterizedQuery> GetJoinIndexDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);

        var qualifiedName = GetQualifiedObjectName(objectSelector.ParentSchema, objectSelector.ObjectName);
        yield return ParameterizedQuery.FromRawSql($"SHOW JOIN INDEX {qualifiedName};");
    }

    /// <summary>
    /// Joins two quoted identifiers: SALES and ORDERS give "SALES"."ORDERS".
    /// </summary>
    private static string GetQualifiedObjectName(string databaseName, string objectName) =>
        $"{QuoteIdentifier(databaseName)}.{QuoteIdentifier(objectName)}";

    /// <summary>
    /// Wraps the identifier in double quotes and doubles any embedded double quote, so my"tbl
    /// becomes "my""tbl". This lets names with spaces or reserved words pass through as one
    /// identifier.
    /// </summary>
    internal static string QuoteIdentifier(string identifier) =>
        "\"" + identifier.Replace("\"", "\"\"") + "\"";

    /// <summary>
    /// Used only for names placed inside single-quoted string literals in the database and schema
    /// queries; identifier positions use QuoteIdentifier instead.
    /// </summary>
    private static string EscapeLiteral(string value)
    {
        return DdlUtils.EscapeLiteral(value);
    }
    
}
