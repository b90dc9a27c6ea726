/*
 * Builds the Oracle queries that fetch one object's DDL text. Most object kinds validate the
 * selector and then yield a single query that asks DBMS_METADATA.GET_DDL for the object in its
 * owning schema. Schemas are instead rendered as a bare CREATE USER statement read from ALL_USERS,
 * and kinds Oracle lacks throw NotSupportedException. Schema and object names pass through
 * EscapeLiteral before they are inlined.
 */
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core;
using Snowflake.SnowConvert.Databases.Core.Queries;

namespace Snowflake.SnowConvert.Databases.Oracle.Queries;

/// <summary>
/// Oracle-specific SQL queries for DDL extraction and object definition retrieval.
/// </summary>
public class OracleObjectDefinitionQueries : IObjectDefinitionQueries
{
    #region Interface Implementation

    /// <summary>
    /// Expression-bodied throwers like this one fail as soon as they are called. The yield-based
    /// methods below defer their validation until the returned sequence is first enumerated.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetDatabaseDefinitionQuery(ObjectSelector objectSelector)
        => throw new NotSupportedException("Oracle does not support database-level DDL extraction.");

    /// <summary>
    /// Only the user name is emitted, for example "CREATE USER HR;", with no password, tablespace
    /// or grants. A name not visible in ALL_USERS yields zero rows rather than an error.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetSchemaDefinitionQuery(ObjectSelector objectSelector)
    {
        // Only the object name is required here, since the schema is the object itself.
        QueryUtils.ValidateRequiredObjectName(objectSelector);
        var escapedName = EscapeLiteral(objectSelector.ObjectName);
        var ddlQuery = $@"SELECT 'CREATE USER ' || USERNAME || ';' AS ddl
FROM ALL_USERS
WHERE USERNAME = '{escapedName}'";
        yield return ParameterizedQuery.FromRawSql(ddlQuery);
    }

    public IEnumerable<ParameterizedQuery> GetTableDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);
        // Schema and name go in as given, with no case folding, so they must match the catalog's
        // stored spelling, as the metadata queries return it.
        var ddlQuery = BuildGetDdlQuery("TABLE", objectSelector.ParentSchema, objectSelector.ObjectName);
        yield return ParameterizedQuery.FromRawSql(ddlQuery);
    }

    public IEnumerable<ParameterizedQuery> GetViewDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);
        var ddlQuery = BuildGetDdlQuery("VIEW", objectSelector.ParentSchema, objectSelector.ObjectName);
        yield return ParameterizedQuery.FromRawSql(ddlQuery);
    }

    public IEnumerable<ParameterizedQuery> GetMaterializedViewDefinitionQueries(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);
        // GET_DDL names this type MATERIALIZED_VIEW with an underscore, unlike the space in the
        // SQL keyword.
        var ddlQuery = BuildGetDdlQuery("MATERIALIZED_VIEW", objectSelector.ParentSchema, objectSelector.ObjectName);
        yield return ParameterizedQuery.FromRawSql(ddlQuery);
    }

    public IEnumerable<ParameterizedQuery> GetProcedureDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);
        var ddlQuery = BuildGetDdlQuery("PROCEDURE", objectSelector.ParentSchema, objectSelector.ObjectName);
        yield return ParameterizedQuery.FromRawSql(ddlQuery);
    }

    public IEnumerable<ParameterizedQuery> GetFunctionDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);
        var ddlQuery = BuildGetDdlQuery("FUNCTION", objectSelector.ParentSchema, objectSelector.ObjectName);
        yield return ParameterizedQuery.FromRawSql(ddlQuery);
    }

    public IEnumerable<ParameterizedQuery> GetSequenceDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);
        var ddlQuery = BuildGetDdlQuery("SEQUENCE", objectSelector.ParentSchema, objectSelector.ObjectName);
        yield return ParameterizedQuery.FromRawSql(ddlQuery);
    }

    public IEnumerable<ParameterizedQuery> GetTableTypeDefinitionQuery(ObjectSelector objectSelector)
        => throw new NotSupportedException("Oracle does not support table types for DDL extraction.");

    public IEnumerable<ParameterizedQuery> GetAliasTypeDefinitionQuery(ObjectSelector objectSelector)
        => throw new NotSupportedException("Oracle does not support alias types for DDL extraction.");

    public IEnumerable<ParameterizedQuery> GetTriggerDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);
        var ddlQuery = BuildGetDdlQuery("TRIGGER", objectSelector.ParentSchema, objectSelector.ObjectName);
        yield return ParameterizedQuery.FromRawSql(ddlQuery);
    }

    public IEnumerable<ParameterizedQuery> GetPackageDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);
        var ddlQuery = BuildGetDdlQuery("PACKAGE", objectSelector.ParentSchema, objectSelector.ObjectName);
        yield return ParameterizedQuery.FromRawSql(ddlQuery);
    }

    public IEnumerable<ParameterizedQuery> GetSynonymDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);
        var ddlQuery = BuildGetDdlQuery("SYNONYM", objectSelector.ParentSchema, objectSelector.ObjectName);
        yield return ParameterizedQuery.FromRawSql(ddlQuery);
    }

    public IEnumerable<ParameterizedQuery> GetMacroDefinitionQuery(ObjectSelector objectSelector)
        => throw new NotSupportedException("Oracle does not support macro DDL extraction.");

    public IEnumerable<ParameterizedQuery> GetJoinIndexDefinitionQuery(ObjectSelector objectSelector)
        => throw new NotSupportedException("Oracle does not support join index DDL extraction.");

    public IEnumerable<ParameterizedQuery> GetUserTypeDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);
        var ddlQuery = BuildGetDdlQuery("TYPE", objectSelector.ParentSchema, objectSelector.ObjectName);
        yield return ParameterizedQuery.FromRawSql(ddlQuery);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// The parameters are ordered type, schema, name, but GET_DDL takes type, name, schema, so the
    /// interpolation swaps them. For example, ("TABLE", "HR", "EMP") gives SELECT
    /// DBMS_METADATA.GET_DDL('TABLE', 'EMP', 'HR') AS ddl FROM DUAL. objectType is not escaped, so
    /// only the fixed keywords used in this class belong here.
    /// </summary>
    private static string BuildGetDdlQuery(string objectType, string schema, string objectName)
    {
        var escapedSchema = EscapeLiteral(schema);
        var escapedObjectName = EscapeLiteral(objectName);

        // GET_DDL returns a CLOB, and callers read it back through the ddl alias.
        return $@"SELECT DBMS_METADATA.GET_DDL('{objectType}', '{escapedObjectName}', '{escapedSchema}') AS ddl FROM DUAL";
    }

    /// <summary>
    /// Internal so other code in the assembly can share this escaping; the behaviour is that of
    /// DdlUtils.EscapeLiteral.
    /// </summary>
    internal static string EscapeLiteral(string value) => DdlUtils.EscapeLiteral(value);

    #endregion
}
