/*
 * Builds Snowflake SQL for listing databases, schemas and stages, the three object types this
 * class declares as supported. Filter values are escaped and placed directly into the text, and
 * each ParameterizedQuery is built from that single SQL string. Database listing uses SHOW with a
 * row cap. Schema and stage listing read information_schema, qualified by the first database
 * filter when one is given.
 */
using System.Collections.Frozen;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Queries;

namespace Snowflake.SnowConvert.Databases.Snowflake.Queries;

/// <summary>
/// Snowflake-specific metadata queries implementation.
/// Provides SQL queries for extracting metadata from Snowflake INFORMATION_SCHEMA and SHOW commands.
/// </summary>
public class SnowflakeMetadataQueries : IMetadataQueries
{
    /// <summary>
    /// Wraps a name in double quotes and doubles any inner quotes, so a"b becomes "a""b". Quoted
    /// names are case-sensitive in Snowflake. Null or empty input comes back unchanged.
    /// </summary>
    private static string EscapeIdentifier(string identifier)
    {
        if (string.IsNullOrEmpty(identifier))
            return identifier;

        var escaped = identifier.Replace("\"", "\"\"");
        return $"\"{escaped}\"";
    }

    /// <summary>
    /// Doubles backslashes before doubling quotes, because Snowflake string literals treat
    /// backslash as an escape. O'Brien becomes O''Brien. Calling it with null throws, so callers
    /// check for null first.
    /// </summary>
    private static string EscapeStringLiteral(string value)
    {
        return value.Replace("\\", "\\\\").Replace("'", "''");
    }

    /// <inheritdoc />
    public ParameterizedQuery GetDatabasesQuery(List<string>? databaseFilters = null)
    {
        // Lists databases with SHOW and returns at most 10000 rows.
        return new ParameterizedQuery("SHOW DATABASES LIMIT 10000");
    }

    /// <inheritdoc />
    public ParameterizedQuery GetDatabasesWithFilteringQuery(string databaseFilterCriteria)
    {
        // Null or empty criteria fall back to the unfiltered listing.
        if (string.IsNullOrEmpty(databaseFilterCriteria))
        {
            return GetDatabasesQuery();
        }

        // The criteria is wrapped in % to match a substring, so SALES gives LIKE '%SALES%'. Only
        // quotes and backslashes are escaped, so a _ or % in the criteria still acts as a
        // wildcard.
        return new ParameterizedQuery($"SHOW DATABASES LIKE '%{EscapeStringLiteral(databaseFilterCriteria)}%' LIMIT 10000;");
    }

    /// <inheritdoc />
    public ParameterizedQuery GetSchemasQuery(List<string>? databaseFilters = null)
    {
        // Only the first database filter is used.
        var databaseName = databaseFilters?.FirstOrDefault();
        // With no filter the prefix is empty, so information_schema resolves against the current
        // database. With DB1 the query reads from "DB1".information_schema.
        var databasePrefix = databaseName != null ? $"{EscapeIdentifier(databaseName)}." : "";

        return new ParameterizedQuery($"SELECT \n    schema_name AS name\nFROM {databasePrefix}information_schema.schemata;");
    }

    /// <inheritdoc />
    public ParameterizedQuery GetTablesQuery(List<string>? schemaFilters = null)
    {
        throw new NotImplementedException("Table extraction not yet implemented for Snowflake");
    }

    /// <inheritdoc />
    public ParameterizedQuery GetViewsQuery(List<string>? schemaFilters = null)
    {
        throw new NotImplementedException("View extraction not yet implemented for Snowflake");
    }

    /// <inheritdoc />
    public ParameterizedQuery GetMaterializedViewsQuery(List<string>? schemaFilters = null)
    {
        throw new NotImplementedException("Materialized view extraction not yet implemented for Snowflake");
    }

    /// <inheritdoc />
    public ParameterizedQuery GetProceduresQuery(List<string>? schemaFilters = null)
    {
        throw new NotImplementedException("Procedure extraction not yet implemented for Snowflake");
    }

    /// <inheritdoc />
    public ParameterizedQuery GetFunctionsQuery(List<string>? schemaFilters = null)
    {
        throw new NotImplementedException("Function extraction not yet implemented for Snowflake");
    }

    /// <inheritdoc />
    public ParameterizedQuery GetStagesQuery(List<string>? schemaFilters = null, List<string>? databaseFilters = null)
    {
        // As with schemas, only the first database filter and the first schema filter are used.
        var databaseName = databaseFilters?.FirstOrDefault();
        var schemaName = schemaFilters?.FirstOrDefault();
        var databasePrefix = databaseName != null ? $"{EscapeIdentifier(databaseName)}." : "";

        var query = $"SELECT \n    STAGE_NAME AS name\nFROM {databasePrefix}information_schema.stages";

        // STAGE_SCHEMA is compared to the exact text given, so the schema filter must match the
        // stored case. A null or empty schema filter lists the stages of every schema.
        if (!string.IsNullOrEmpty(schemaName))
        {
            query += $"\nWHERE STAGE_SCHEMA = '{EscapeStringLiteral(schemaName)}'";
        }

        // The terminator is added last so that it follows the optional WHERE clause.
        query += ";";

        return new ParameterizedQuery(query);
    }

    /// <inheritdoc />
    public ParameterizedQuery GetSequencesQuery(List<string>? schemaFilters = null)
    {
        throw new NotImplementedException();
    }

    /// <inheritdoc />
    public ParameterizedQuery GetTableTypesQuery(List<string>? schemaFilters = null)
    {
        throw new NotImplementedException();
    }

    /// <inheritdoc />
    public ParameterizedQuery GetAliasTypesQuery(List<string>? schemaFilters = null)
    {
        throw new NotImplementedException();
    }

    /// <inheritdoc />
    public ParameterizedQuery GetTriggersQuery(List<string>? schemaFilters = null)
    {
        throw new NotImplementedException();
    }

    /// <inheritdoc />
    public ParameterizedQuery GetPackagesQuery(List<string>? schemaFilters = null)
    {
        throw new NotImplementedException();
    }

    /// <inheritdoc />
    public ParameterizedQuery GetSynonymsQuery(List<string>? schemaFilters = null)
    {
        throw new NotImplementedException();
    }

    /// <inheritdoc />
    public ParameterizedQuery GetUserTypesQuery(List<string>? schemaFilters = null)
    {
        throw new NotImplementedException();
    }

    /// <inheritdoc />
    public ParameterizedQuery GetMacrosQuery(List<string>? schemaFilters = null)
    {
        throw new NotImplementedException();
    }

    /// <inheritdoc />
    public ParameterizedQuery GetJoinIndexesQuery(List<string>? schemaFilters = null)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Database, Schema and Stage are the types this class builds queries for. The frozen set is
    /// built once per instance and cannot change afterwards.
    /// </summary>
    public IReadOnlySet<TopLevelObjectType> SupportedObjectTypes { get; } = new[]
        {
            TopLevelObjectType.Database,
            TopLevelObjectType.Schema,
            TopLevelObjectType.Stage
        }.ToFrozenSet();
}
