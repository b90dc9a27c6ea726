/*
 * Builds the Azure Synapse catalog queries that list databases, schemas, tables, views,
 * procedures, functions, external tables, external data sources and file formats, each returned as
 * a ParameterizedQuery. Several builders start from a fixed SELECT. When a non-empty filter list
 * is given, they append an IN clause made by QueryUtils.CreateInClause, then append ORDER BY, so
 * the filter always comes before the sort. Object kinds the class does not extract either yield
 * empty SQL text or throw NotImplementedException. SupportedObjectTypes lists only the kinds with
 * real queries.
 */
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Queries;
using System.Collections.Frozen;
namespace Snowflake.SnowConvert.Databases.AzureSynapse.Queries;

public class AzureSynapseMetadataQueries : IMetadataQueries
{
    public ParameterizedQuery GetDatabasesQuery(List<string>? databaseFilters = null)
    {
        // This one dictionary is handed to the IN-clause helper and then to the returned query, so
        // any values the helper adds travel with the SQL. For example, null filters give the base
        // query plus a newline and "ORDER BY name;" with an empty parameter set.
        var parameters = new Dictionary<string, object>();
        // Only online databases are listed, and tempdb, model, msdb and master are excluded by
        // name.
        var baseQuery = @"SELECT name as name
FROM sys.databases
WHERE state_desc = 'ONLINE'
AND name NOT IN ('tempdb', 'model', 'msdb', 'master')";

        var finalQuery = baseQuery;
        // A null list and an empty list both mean no filtering: nothing is appended and no
        // parameters are added.
        if (databaseFilters is not null && databaseFilters.Count > 0)
        {
            finalQuery += $"\nAND name " + QueryUtils.CreateInClause("DBEX_databaseName", databaseFilters, parameters);
        }
        finalQuery += "\nORDER BY name;";
        return new(finalQuery, parameters);
    }

    public ParameterizedQuery GetDatabasesWithFilteringQuery(string databaseFilterCriteria)
    {
        throw new NotImplementedException("Database filtering with criteria not yet implemented for Azure Synapse");
    }

    public ParameterizedQuery GetSchemasQuery(List<string>? databaseFilters = null)
    {
        // The fixed exclusion list of built-in and role schemas is written into the SQL as
        // single-quoted literals joined by commas, giving for example 'guest',
        // 'INFORMATION_SCHEMA', 'sys'. The sys.schemas subquery then keeps only names that also
        // appear there.
        string[] excludedSchemas = ["guest", "INFORMATION_SCHEMA", "sys", "db_owner", "db_accessadmin", "db_securityadmin", "db_ddladmin", "db_backupoperator", "db_datareader", "db_datawriter", "db_denydatareader", "db_denydatawriter"];
        var query =
            $@"SELECT
SCHEMA_NAME as name,
CATALOG_NAME as objex_parentdatabase
FROM
INFORMATION_SCHEMA.SCHEMATA
WHERE
SCHEMA_NAME NOT IN ({string.Join(", ", excludedSchemas.Select(s => $"'{s}'"))})" +
            @"
AND SCHEMA_NAME IN (SELECT name FROM sys.schemas)
ORDER BY SCHEMA_NAME;";
        return ParameterizedQuery.FromRawSql(query);
    }

    public ParameterizedQuery GetTablesQuery(List<string>? schemaFilters = null)
    {
        var parameters = new Dictionary<string, object>();
        // Restricting TABLE_TYPE to BASE TABLE keeps views out of the table results, because
        // INFORMATION_SCHEMA.TABLES also lists views.
        var baseQuery = @"SELECT
  TABLE_NAME as name,
  TABLE_CATALOG as objex_parentdatabase,
  TABLE_SCHEMA as objex_parentschema
FROM
    INFORMATION_SCHEMA.TABLES
WHERE
    TABLE_TYPE = 'BASE TABLE'";
        var finalQuery = baseQuery;
        if (schemaFilters is not null && schemaFilters.Count > 0)
        {
            // The base query already has a WHERE, so the schema filter is joined with AND.
            finalQuery += $"\n AND TABLE_SCHEMA " + QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters);
        }
        finalQuery += "\nORDER BY TABLE_NAME;";
        return new(finalQuery, parameters);
    }

    public ParameterizedQuery GetViewsQuery(List<string>? schemaFilters = null)
    {
        var parameters = new Dictionary<string, object>();
        var baseQuery = @"SELECT
    TABLE_NAME as name,
    TABLE_CATALOG as objex_parentdatabase,
    TABLE_SCHEMA as objex_parentschema
FROM
    INFORMATION_SCHEMA.VIEWS";
        var finalQuery = baseQuery;
        if (schemaFilters is not null && schemaFilters.Count > 0)
        {
            // The views query has no WHERE of its own, so the filter has to open one here. If a
            // base condition is added above, this must become AND.
            finalQuery += $"\nWHERE TABLE_SCHEMA " + QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters);
        }
        finalQuery += "\nORDER BY TABLE_NAME;";
        return new(finalQuery, parameters);
    }

    /// <summary>
    /// Materialized views, and sequences, table types, alias types and triggers below, return empty
    /// SQL text instead of throwing. None of these kinds is in SupportedObjectTypes.
    /// </summary>
    public ParameterizedQuery GetMaterializedViewsQuery(List<string>? schemaFilters = null)
    {
        return ParameterizedQuery.FromRawSql(string.Empty);
    }

    public ParameterizedQuery GetProceduresQuery(List<string>? schemaFilters = null)
    {
        var parameters = new Dictionary<string, object>();
        // DB_NAME() fills the parent database with the database the connection is using, because
        // sys.procedures carries no database column. Procedures in the INFORMATION_SCHEMA schema
        // are skipped.
        var baseQuery = @"SELECT
    pr.name AS name,
    DB_NAME() AS objex_parentdatabase,
    s.name AS objex_parentschema
FROM sys.procedures AS pr
JOIN sys.schemas AS s ON s.schema_id = pr.schema_id
WHERE s.name <> 'INFORMATION_SCHEMA'";
        var finalQuery = baseQuery;
        if (schemaFilters is not null && schemaFilters.Count > 0)
        {
            finalQuery += $"\n AND s.name " + QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters);
        }
        finalQuery += "\nORDER BY pr.name;";
        return new(finalQuery, parameters);
    }

    public ParameterizedQuery GetFunctionsQuery(List<string>? schemaFilters = null)
    {
        var parameters = new Dictionary<string, object>();
        // The object type codes FN, IF and TF select scalar, inline table-valued and
        // multi-statement table-valued functions. Every other kind of row in sys.objects is left
        // out.
        var baseQuery = @"SELECT
    f.name AS name,
    DB_NAME() AS objex_parentdatabase,
    s.name AS objex_parentschema
FROM sys.objects AS f
JOIN sys.schemas AS s ON s.schema_id = f.schema_id
WHERE f.type IN ('FN','IF','TF')";
        var finalQuery = baseQuery;
        if (schemaFilters is not null && schemaFilters.Count > 0)
        {
            finalQuery += $"\n AND s.name " + QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters);
        }
        finalQuery += "\nORDER BY f.name;";
        return new(finalQuery, parameters);
    }

    public ParameterizedQuery GetExternalTablesQuery(List<string>? schemaFilters = null)
    {
        var parameters = new Dictionary<string, object>();
        // Joining sys.objects supplies the name and schema_id of each external table, and
        // is_ms_shipped = 0 drops system-shipped objects. This builder sorts by schema first,
        // unlike the others, so results are grouped by schema.
        var baseQuery = @"SELECT
    t.name AS name,
    DB_NAME() AS objex_parentdatabase,
    s.name AS objex_parentschema
FROM sys.external_tables AS ext_t
INNER JOIN sys.objects AS t ON ext_t.object_id = t.object_id
INNER JOIN sys.schemas AS s ON t.schema_id = s.schema_id
WHERE t.is_ms_shipped = 0";
        var finalQuery = baseQuery;
        if (schemaFilters is not null && schemaFilters.Count > 0)
        {
            finalQuery += $"\n AND s.name " + QueryUtils.CreateInClause("SHEX_schemaName", schemaFilters, parameters);
        }
        finalQuery += "\nORDER BY s.name, t.name;";
        return new(finalQuery, parameters);
    }

    /// <summary>
    /// The schemaFilters argument is not applied here or in the file-format query below. Both list
    /// every row for the current database and return no schema column.
    /// </summary>
    public ParameterizedQuery GetExternalDataSourcesQuery(List<string>? schemaFilters = null)
    {
        var query =
@"SELECT
    name AS name,
    DB_NAME() AS objex_parentdatabase
FROM sys.external_data_sources
ORDER BY name;";

        return ParameterizedQuery.FromRawSql(query);
    }

    public ParameterizedQuery GetFileFormatsQuery(List<string>? schemaFilters = null)
    {
        var query =
@"SELECT
    name AS name,
    DB_NAME() AS objex_parentdatabase
FROM sys.external_file_formats
ORDER BY name;";

        return ParameterizedQuery.FromRawSql(query);
    }

    /// <summary>
    /// Stages, macros, packages, synonyms, user types and join indexes throw
    /// NotImplementedException instead of returning SQL, and none of them appears in
    /// SupportedObjectTypes.
    /// </summary>
    public ParameterizedQuery GetStagesQuery(List<string>? schemaFilters = null, List<string>? databaseFilters = null)
    {
        throw new NotImplementedException("Stage extraction not supported for Azure Synapse");
    }

    public ParameterizedQuery GetSequencesQuery(List<string>? schemaFilters = null)
    {
        return ParameterizedQuery.FromRawSql(string.Empty);
    }

    public ParameterizedQuery GetTableTypesQuery(List<string>? schemaFilters = null)
    {
        return ParameterizedQuery.FromRawSql(string.Empty);
    }

    public ParameterizedQuery GetAliasTypesQuery(List<string>? schemaFilters = null)
    {
        return ParameterizedQuery.FromRawSql(string.Empty);
    }

    public ParameterizedQuery GetTriggersQuery(List<string>? schemaFilters = null)
    {
        return ParameterizedQuery.FromRawSql(string.Empty);
    }

    public ParameterizedQuery GetMacrosQuery(List<string>? schemaFilters = null)
    {
        throw new NotImplementedException();
    }

    public ParameterizedQuery GetPackagesQuery(List<string>? schemaFilters = null)
    {
        throw new NotImplementedException();
    }

    public ParameterizedQuery GetSynonymsQuery(List<string>? schemaFilters = null)
    {
        throw new NotImplementedException();
    }

    public ParameterizedQuery GetUserTypesQuery(List<string>? schemaFilters = null)
    {
        throw new NotImplementedException();
    }

    public ParameterizedQuery GetJoinIndexesQuery(List<string>? schemaFilters = null)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Lists the nine kinds that have real queries, built once per instance as a frozen set for
    /// read-only lookups.
    /// </summary>
    public IReadOnlySet<TopLevelObjectType> SupportedObjectTypes { get; } =
    new TopLevelObjectType[]
    {
        TopLevelObjectType.Database,
        TopLevelObjectType.Schema,
        TopLevelObjectType.Table,
        TopLevelObjectType.View,
        TopLevelObjectType.Procedure,
        TopLevelObjectType.Function,
        TopLevelObjectType.ExternalTable,
        TopLevelObjectType.ExternalDataSource,
        TopLevelObjectType.FileFormat,
    }.ToFrozenSet();
}
