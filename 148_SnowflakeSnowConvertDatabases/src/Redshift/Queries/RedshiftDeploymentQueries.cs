/*
 * Produces Redshift DDL text for deployment. Both USE builders always throw, so deployment code
 * must not ask for a database or schema switch. GetDropIfExistsQuery maps an object kind to a DROP
 * statement with the name inserted exactly as given. Procedure and function drops add a
 * parenthesised argument-type list built by BuildArgTypesSuffix, so the routine is named by its
 * signature.
 */
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;

namespace Snowflake.SnowConvert.Databases.Redshift.Queries;

public class RedshiftDeploymentQueries : IDeploymentQueries
{
    public string GetUseDatabaseQuery(string databaseName) =>
        throw new NotSupportedException("Redshift binds the database at connection time; callers must skip the USE-statement prefix.");

    public string GetUseSchemaQuery(string schemaName) =>
        throw new NotSupportedException("Redshift has no USE SCHEMA statement; it resolves schemas through search_path.");

    /// <summary>
    /// objectName is inserted unquoted, so it must already be qualified and quoted as the target
    /// needs. For example, Procedure with "s.p" and ["INTEGER", "VARCHAR(10)"] gives "DROP
    /// PROCEDURE s.p(INTEGER, VARCHAR(10))". Null argTypes gives "DROP PROCEDURE s.p", and an empty
    /// list gives "DROP PROCEDURE s.p()". Any kind not matched here throws NotSupportedException.
    /// </summary>
    public string GetDropIfExistsQuery(TopLevelObjectType objectType,
        string objectName,
        string selectedDatabase,
        IReadOnlyList<string>? argTypes = null) => objectType switch
        {
            TopLevelObjectType.Table => $"DROP TABLE IF EXISTS {objectName}",
            TopLevelObjectType.View => $"DROP VIEW IF EXISTS {objectName}",
            TopLevelObjectType.MaterializedView => $"DROP MATERIALIZED VIEW IF EXISTS {objectName}",
            TopLevelObjectType.Procedure => $"DROP PROCEDURE {objectName}{BuildArgTypesSuffix(argTypes)}",
            TopLevelObjectType.Function => $"DROP FUNCTION {objectName}{BuildArgTypesSuffix(argTypes)}",
            TopLevelObjectType.Schema => $"DROP SCHEMA IF EXISTS {objectName}",
            _ => throw new NotSupportedException($"DROP IF EXISTS is not supported for object type '{objectType}' on Redshift.")
        };

    // The caller passes the signature's types verbatim (e.g. "INTEGER", "VARCHAR(10)"); do not strip size suffixes.
    static string BuildArgTypesSuffix(IReadOnlyList<string>? argTypes) =>
        argTypes is null ? string.Empty : "(" + string.Join(", ", argTypes) + ")";
}
