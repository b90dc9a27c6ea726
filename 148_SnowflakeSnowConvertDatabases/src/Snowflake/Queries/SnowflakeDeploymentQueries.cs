/*
 * Builds Snowflake SQL text for switching database or schema and for dropping objects by type.
 * Names and argument types are inserted as given, without quoting or escaping, so callers pass
 * them ready to use. A drop of anything other than a database can be prefixed with USE DATABASE so
 * the name resolves in the selected database.
 */
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;

namespace Snowflake.SnowConvert.Databases.Snowflake.Queries;

/// <summary>
/// Snowflake-specific deployment queries implementation.
/// Provides SQL queries for deployment operations like dropping objects and setting context.
/// </summary>
public class SnowflakeDeploymentQueries : IDeploymentQueries
{
    /// <inheritdoc />
    public string GetUseDatabaseQuery(string databaseName)
    {
        return $"USE DATABASE {databaseName}";
    }

    /// <inheritdoc />
    public string GetUseSchemaQuery(string schemaName)
    {
        return $"USE SCHEMA {schemaName}";
    }

    /// <inheritdoc />
    public string GetDropIfExistsQuery(
        TopLevelObjectType objectType,
        string objectName,
        string selectedDatabase,
        IReadOnlyList<string>? argTypes = null)
    {
        // Procedures and functions also get their argument type list, so ["NUMBER","VARCHAR"]
        // gives "(NUMBER, VARCHAR)". Any object type not listed here throws NotSupportedException
        // before any text is returned.
        var drop = objectType switch
        {
            TopLevelObjectType.Database => $"DROP DATABASE IF EXISTS {objectName}",
            TopLevelObjectType.Schema => $"DROP SCHEMA IF EXISTS {objectName}",
            TopLevelObjectType.Table => $"DROP TABLE IF EXISTS {objectName}",
            TopLevelObjectType.View => $"DROP VIEW IF EXISTS {objectName}",
            TopLevelObjectType.MaterializedView => $"DROP MATERIALIZED VIEW IF EXISTS {objectName}",
            TopLevelObjectType.Procedure => $"DROP PROCEDURE IF EXISTS {objectName}{FormatArgTypes(argTypes)}",
            TopLevelObjectType.Function => $"DROP FUNCTION IF EXISTS {objectName}{FormatArgTypes(argTypes)}",
            TopLevelObjectType.Sequence => $"DROP SEQUENCE IF EXISTS {objectName}",
            _ => throw new NotSupportedException($"DROP IF EXISTS is not supported for object type '{objectType}' on Snowflake."),
        };

        // A database drop needs no database context, and a null or empty selection leaves the
        // statement as it is.
        if (string.IsNullOrEmpty(selectedDatabase) || objectType == TopLevelObjectType.Database)
        {
            return drop;
        }

        // Returns two statements separated by ";\n", for example "USE DATABASE DB1;" followed by
        // "DROP TABLE IF EXISTS T".
        return $"USE DATABASE {selectedDatabase};\n{drop}";
    }

    private static string FormatArgTypes(IReadOnlyList<string>? argTypes)
    {
        // A null list adds nothing, but an empty list still adds "()".
        return argTypes is null ? string.Empty : $"({string.Join(", ", argTypes)})";
    }
}
