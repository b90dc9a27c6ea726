namespace Snowflake.SnowConvert.Databases.Core.Constants;

/// <summary>
/// Centralized definitions for query parameter names used by database operations.
/// </summary>
public static class DatabaseParameterNames
{
    /// <summary>
    /// Parameter name for the database identifier used in query filters.
    /// </summary>
    public const string DatabaseName = "DBEX_databaseName";

    /// <summary>
    /// Parameter name for the schema identifier (shared across database types).
    /// </summary>
    public const string SchemaName = "SHEX_schemaName";

    /// <summary>
    /// Parameter name for the table identifier (shared across database types).
    /// </summary>
    public const string TableName = "TBEX_tableName";

    /// <summary>
    /// Parameter name for the view identifier (shared across database types).
    /// </summary>
    public const string ViewName = "VWEX_viewName";

    /// <summary>
    /// Parameter name for schema-qualified table name used in object definition queries.
    /// </summary>
    public const string TableNameSchemaQualified = "TBEX_tableNameSchemaQualified";

    /// <summary>
    /// Parameter name for schema-qualified view name used in object definition queries.
    /// </summary>
    public const string ViewNameSchemaQualified = "VWEX_viewNameSchemaQualified";

    /// <summary>
    /// Parameter name for schema-qualified materialized view name used in object definition queries.
    /// </summary>
    public const string MaterializedViewNameSchemaQualified = "MVEX_materializedViewNameSchemaQualified";

    /// <summary>
    /// Parameter name for schema-qualified procedure name used in object definition queries.
    /// </summary>
    public const string ProcedureNameSchemaQualified = "SPEX_procedureNameSchemaQualified";

    /// <summary>
    /// Parameter name for simple (unqualified) function name used in object definition queries.
    /// </summary>
    public const string FunctionName = "FNEX_functionName";

    /// <summary>
    /// Parameter name for function parameters filter used in object definition queries.
    /// Values use the <see cref="ParameterListSeparator"/> delimiter.
    /// </summary>
    public const string FunctionParameters = "FNEX_functionParameters";

    /// <summary>
    /// Parameter name for schema-qualified function name used in object definition queries.
    /// </summary>
    public const string FunctionNameSchemaQualified = "FNEX_functionNameSchemaQualified";

    /// <summary>
    /// Parameter name for schema-qualified sequence name used in object definition queries.
    /// </summary>
    public const string SequenceNameSchemaQualified = "SQEX_sequenceNameSchemaQualified";

    /// <summary>
    /// Parameter name for schema-qualified table type name used in object definition queries.
    /// </summary>
    public const string TableTypeNameSchemaQualified = "TTEX_tableTypeNameSchemaQualified";

    /// <summary>
    /// Parameter name for schema-qualified alias type name used in object definition queries.
    /// </summary>
    public const string AliasTypeNameSchemaQualified = "ATEX_aliasTypeNameSchemaQualified";

    /// <summary>
    /// Parameter name for schema-qualified trigger name used in object definition queries.
    /// </summary>
    public const string TriggerNameSchemaQualified = "TRGEX_triggerNameSchemaQualified";

    /// <summary>
    /// Parameter name for schema-qualified external table name used in object definition queries.
    /// </summary>
    public const string ExternalTableNameSchemaQualified = "ETEX_externalTableNameSchemaQualified";

    /// <summary>
    /// Parameter name for external data source name used in object definition queries.
    /// </summary>
    public const string ExternalDataSourceName = "EDSEX_externalDataSourceName";

    /// <summary>
    /// Parameter name for file format name used in object definition queries.
    /// </summary>
    public const string FileFormatName = "EFFEX_fileFormatName";

    /// <summary>
    /// Parameter name for the parent database of a container (objex_parentdatabase).
    /// </summary>
    public const string ParentDatabase = "objex_parentdatabase";

    /// <summary>
    /// Parameter name for the parent schema of a container (objex_parentschema).
    /// </summary>
    public const string ParentSchema = "objex_parentschema";

    /// <summary>
    /// Delimiter used to defend against delimiter-injection in
    /// <see cref="FunctionParameters"/>.
    ///
    /// Real <c>argTypes</c> values are pure SQL type names (e.g. <c>NUMERIC</c>,
    /// <c>VARCHAR</c>, <c>"MY_SCHEMA"."UDT_FOO"</c>) — argtype source is
    /// <c>pg_catalog.format_type</c> output, which never contains pipes, so a
    /// single-pipe wire delimiter would be collision-safe in practice. The choice
    /// of three pipes is therefore defensive headroom against a hypothetical
    /// argtype literal containing a single pipe; under the single-pipe variant
    /// that would silently corrupt the join and cause the overload filter to
    /// match nothing.
    ///
    /// If this delimiter ever needs to change, update all paths that participate
    /// in the split: the CSP SQL generator and the two split sites in
    /// <c>PostgresSQLQueryProvider</c> (<c>GetGetFunctionDefinitionQuery</c> and
    /// <c>GetGetProcedureDefinitionQuery</c>).
    /// </summary>
    public const string ParameterListSeparator = "|||";
}
