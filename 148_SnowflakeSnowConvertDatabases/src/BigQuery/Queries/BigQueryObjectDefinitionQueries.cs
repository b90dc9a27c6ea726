/*
 * Builds the SQL that fetches the stored DDL text of one BigQuery schema, table, view,
 * materialized view, procedure or function named by an ObjectSelector. Object kinds with no DDL
 * source throw NotSupportedException. Apart from schemas, each query reads the dataset's own
 * INFORMATION_SCHEMA view. The path comes from the selector's ParentDatabase and ParentSchema
 * through BigQueryIdentifiers. The object name is always bound as a parameter, never pasted into
 * the SQL.
 */
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Queries;
using Snowflake.SnowConvert.Databases.BigQuery.Utils;

namespace Snowflake.SnowConvert.Databases.BigQuery.Queries;

/// <summary>
/// BigQuery-specific object definition queries
/// </summary>
public class BigQueryObjectDefinitionQueries : IObjectDefinitionQueries
{
    public IEnumerable<ParameterizedQuery> GetDatabaseDefinitionQuery(ObjectSelector objectSelector)
    {
        // This method has no yield, so it throws as soon as it is called. The iterator methods
        // below validate only when their result is first enumerated.
        throw new NotSupportedException("BigQuery does not support database-level DDL extraction.");
    }

    public IEnumerable<ParameterizedQuery> GetSchemaDefinitionQuery(ObjectSelector objectSelector)
    {
        // Because this method is an iterator, an invalid selector throws on the first MoveNext,
        // not at the call.
        QueryUtils.ValidateRequiredObjectName(objectSelector);

        // Schema DDL uses the SCHEMATA token, which BigQuerySqlScope resolves to the region-level
        // view, instead of a path built from the selector.
        var query = @"SELECT ddl
FROM __BQ_INFO_SCHEMA_SCHEMATA__
WHERE schema_name = @SHEX_schemaName";

        yield return new ParameterizedQuery(query, new()
        {
            ["SHEX_schemaName"] = objectSelector.ObjectName
        });
    }

    public IEnumerable<ParameterizedQuery> GetTableDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);

        // Tables match both BASE TABLE and EXTERNAL, the same pair that the metadata table listing
        // uses.
        yield return BuildTableLikeDefinitionQuery(objectSelector, "BASE TABLE", "EXTERNAL");
    }

    public IEnumerable<ParameterizedQuery> GetViewDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);

        yield return BuildTableLikeDefinitionQuery(objectSelector, "VIEW");
    }

    public IEnumerable<ParameterizedQuery> GetMaterializedViewDefinitionQueries(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);

        yield return BuildTableLikeDefinitionQuery(objectSelector, "MATERIALIZED VIEW");
    }

    public IEnumerable<ParameterizedQuery> GetProcedureDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);

        yield return BuildRoutineDefinitionQuery(objectSelector, isProcedure: true);
    }

    public IEnumerable<ParameterizedQuery> GetFunctionDefinitionQuery(ObjectSelector objectSelector)
    {
        QueryUtils.ValidateRequiredObjectNameAndSchema(objectSelector);

        yield return BuildRoutineDefinitionQuery(objectSelector, isProcedure: false);
    }

    /// <summary>
    /// These expression-bodied members throw at the call, before any enumeration.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetSequenceDefinitionQuery(ObjectSelector objectSelector)
        => throw new NotSupportedException("BigQuery does not support sequences.");

    public IEnumerable<ParameterizedQuery> GetTableTypeDefinitionQuery(ObjectSelector objectSelector)
        => throw new NotSupportedException("BigQuery does not support table types.");

    public IEnumerable<ParameterizedQuery> GetAliasTypeDefinitionQuery(ObjectSelector objectSelector)
        => throw new NotSupportedException("BigQuery does not support alias types.");

    public IEnumerable<ParameterizedQuery> GetTriggerDefinitionQuery(ObjectSelector objectSelector)
        => throw new NotSupportedException("BigQuery does not support triggers for DDL extraction.");

    public IEnumerable<ParameterizedQuery> GetMacroDefinitionQuery(ObjectSelector objectSelector)
        => throw new NotSupportedException("BigQuery does not support macros.");

    public IEnumerable<ParameterizedQuery> GetPackageDefinitionQuery(ObjectSelector objectSelector)
        => throw new NotSupportedException("BigQuery does not support packages.");

    public IEnumerable<ParameterizedQuery> GetSynonymDefinitionQuery(ObjectSelector objectSelector)
        => throw new NotSupportedException("BigQuery does not support synonyms.");

    public IEnumerable<ParameterizedQuery> GetUserTypeDefinitionQuery(ObjectSelector objectSelector)
        => throw new NotSupportedException("BigQuery does not support user-defined types for DDL extraction.");

    public IEnumerable<ParameterizedQuery> GetJoinIndexDefinitionQuery(ObjectSelector objectSelector)
        => throw new NotSupportedException("BigQuery does not support join indexes.");

    /// <summary>
    /// The null checks come before the path is built because BigQueryIdentifiers needs non-null
    /// project and dataset names.
    /// </summary>
    private static ParameterizedQuery BuildTableLikeDefinitionQuery(ObjectSelector objectSelector, params string[] tableTypes)
    {
        if (objectSelector.ParentDatabase is null)
            throw new ArgumentException("'ObjectSelector.ParentDatabase' property cannot be null.", nameof(objectSelector));

        if (objectSelector.ParentSchema is null)
            throw new ArgumentException("'ObjectSelector.ParentSchema' property cannot be null.", nameof(objectSelector));

        // For example, project p and dataset d give `p`.`d`.INFORMATION_SCHEMA.TABLES.
        var infoSchemaTables = BigQueryIdentifiers.InfoSchemaTables(objectSelector.ParentDatabase, objectSelector.ParentSchema);
        // ("BASE TABLE", "EXTERNAL") becomes 'BASE TABLE', 'EXTERNAL'. The values are inlined
        // without escaping, and the callers supply only fixed literals.
        var typeFilter = string.Join(", ", tableTypes.Select(type => $"'{type}'"));
        var query = $@"SELECT ddl
FROM {infoSchemaTables}
WHERE table_name = @TBEX_tableName
  AND table_type IN ({typeFilter})";

        // The object name goes in as the TBEX_tableName parameter, so quotes in a name cannot
        // change the SQL.
        return new ParameterizedQuery(query, new()
        {
            ["TBEX_tableName"] = objectSelector.ObjectName
        });
    }

    private static ParameterizedQuery BuildRoutineDefinitionQuery(ObjectSelector objectSelector, bool isProcedure)
    {
        if (objectSelector.ParentDatabase is null)
            throw new ArgumentException("'ObjectSelector.ParentDatabase' property cannot be null.", nameof(objectSelector));

        if (objectSelector.ParentSchema is null)
            throw new ArgumentException("'ObjectSelector.ParentSchema' property cannot be null.", nameof(objectSelector));

        var infoSchemaRoutines = BigQueryIdentifiers.InfoSchemaRoutines(objectSelector.ParentDatabase, objectSelector.ParentSchema);
        // Uses the same split as the metadata listing, so a routine that is listed as a function
        // resolves its DDL here as a function.
        var routineTypeFilter = isProcedure
            ? "routine_type = 'PROCEDURE'"
            : "routine_type != 'PROCEDURE'";

        var query = $@"SELECT ddl
FROM {infoSchemaRoutines}
WHERE routine_name = @FNEX_functionName
  AND {routineTypeFilter}";

        // The parameter is named FNEX_functionName even when the routine is a procedure.
        return new ParameterizedQuery(query, new()
        {
            ["FNEX_functionName"] = objectSelector.ObjectName
        });
    }
}
