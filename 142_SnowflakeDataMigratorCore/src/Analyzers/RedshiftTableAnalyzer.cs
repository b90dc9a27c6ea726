/*
 * Loads column and size metadata for Redshift tables, keeps one table object per schema/name pair
 * in a shared Cache, then runs the compatibility checker on each cached table and sends a
 * telemetry event for it. AnalyzeTablesAsync skips pairs that are already cached. It sends the
 * remaining schemas and table names as two comma-joined parameters to a catalog query and a size
 * query, then joins their rows by schema and name. GetTable only reads the Cache, so it finds a
 * table only after an analysis call has added it.
 */
using System.Globalization;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

using Snowflake.DataMigrator.Core.CompatibilityChecking.Interfaces;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Configuration;
using Snowflake.DataMigrator.Core.Infrastructure.Dtos;
using Snowflake.DataMigrator.Core.Infrastructure.Telemetry;

namespace Snowflake.DataMigrator.Core.Analyzers;

public class RedshiftTableAnalyzer : ITableAnalyzer
{
    private readonly IDbExecutor _dbExecutor;
    private readonly ILogger<RedshiftTableAnalyzer> _logger;
    private readonly ICompatibilityChecker _checker;
    private readonly IDataMigrationTelemetryService _telemetryService;
    private readonly TimeoutConfiguration _timeoutConfiguration;
    private readonly string _extractCatalogQuery;
    private readonly string _extractMetadataQuery;

    public RedshiftTableAnalyzer(
        [FromKeyedServices("redshift")] IDbExecutor redshiftDbExecutor,
        ILogger<RedshiftTableAnalyzer> logger,
        ICompatibilityChecker checker,
        IDataMigrationTelemetryService telemetryService,
        TimeoutConfiguration timeoutConfiguration)
    {
        _dbExecutor = redshiftDbExecutor;
        _logger = logger;
        _checker = checker;
        _telemetryService = telemetryService;
        _timeoutConfiguration = timeoutConfiguration;
        // The tuple keys use default equality, which is case-sensitive and ordinal, so
        // ("Public","Orders") and ("public","orders") are separate entries.
        Cache = new Dictionary<(string Schema, string Name), TableMetadata>();
        // Returns one row per column. Nullability comes back as 1 or 0 so that CreateColumn can
        // compare it with 1, and STRING_TO_ARRAY splits the comma-joined values built by
        // BuildParameters.
        _extractCatalogQuery = @"SELECT
    TABLE_SCHEMA,
    TABLE_NAME,
    COLUMN_NAME,
    DATA_TYPE,
    ORDINAL_POSITION,
    CASE 
        WHEN is_nullable = 'YES' THEN 1 
        ELSE 0
    END AS IS_NULLABLE
FROM
    information_schema.columns c
WHERE
    c.TABLE_SCHEMA = ANY (STRING_TO_ARRAY(@Schemas, ',')) AND
    c.TABLE_NAME = ANY (STRING_TO_ARRAY(@Tables, ','));";

        // Size is read as megabytes: it is reported as TABLE_SIZE_MB directly, and
        // size * 1024 * 1024 / rows gives bytes per row. A zero-row table gets 0 to avoid dividing
        // by zero.
        _extractMetadataQuery = @"SELECT schema AS TABLE_SCHEMA,
    ""table"" AS TABLE_NAME,
    tbl_rows AS TOTAL_ROWS, 
    size AS TABLE_SIZE_MB,
    CASE
        WHEN tbl_rows > 0 THEN (size * 1024.0 * 1024.0) / tbl_rows
        ELSE 0
    END AS AVERAGE_ROW_BYTES
FROM svv_table_info 
WHERE schema = ANY (STRING_TO_ARRAY(@Schemas, ',')) AND ""table"" = ANY (STRING_TO_ARRAY(@Tables, ','));";

    }
    public IDictionary<(string Schema, string Name), TableMetadata> Cache { get; }

    /// <summary>
    /// Returns null for a pair that is not in the Cache, even though the return type is
    /// non-nullable, so callers must run AnalyzeTablesAsync first.
    /// </summary>
    public TableMetadata GetTable(string schema, string name)
    {
        if (Cache.TryGetValue((schema, name), out var tableMetadata))
        {
            return tableMetadata;
        }

        return null!;
    }

    public async Task AnalyzeTablesAsync(IReadOnlyCollection<TableDto> tables)
    {
        _logger.LogInformation("Starting to analyze tables");
        try
        {
            // Only pairs not yet cached are queried. If every requested pair is already cached, no
            // query runs and no compatibility check or telemetry happens.
            var filteredTables = tables.Where(t => !Cache.ContainsKey((t.Schema, t.Name))).ToList();
            if (filteredTables.Count == 0)
            {
                _logger.LogInformation("No tables were found after filtering; skipping analysis");
                return;
            }

            var parameters = BuildParameters(filteredTables);
            // The two queries run one after the other with the same parameters and the same
            // timeout.
            var catalogResults = await _dbExecutor.ExecuteQueryAsync(_extractCatalogQuery, parameters, _timeoutConfiguration.TableAnalysisTimeoutSeconds);
            var metadataResults = await _dbExecutor.ExecuteQueryAsync(_extractMetadataQuery, parameters, _timeoutConfiguration.TableAnalysisTimeoutSeconds);

            // Unquoted aliases such as TABLE_SCHEMA come back lowercased from Redshift, so rows
            // are read by lowercase keys. If the size query returns the same pair twice,
            // ToDictionary throws.
            var metadataByTable = metadataResults.ToDictionary(
                mr => (mr["table_schema"]?.ToString()!, mr["table_name"]?.ToString()!),
                mr => mr);

            // If the input lists the same schema/name pair twice, ToDictionary throws an
            // ArgumentException, which the catch block logs and rethrows.
            var tablesBySchemaAndName = filteredTables.ToDictionary(
                t => (t.Schema, t.Name),
                t => t);

            // Schemas and tables are matched as separate lists, so rows can come back for
            // schema/table pairs that were never requested; such rows are skipped.
            foreach(var row in catalogResults)
            {
                var schema = row["table_schema"]?.ToString()!;
                var tableName = row["table_name"]?.ToString()!;
                var tableKey = (Schema: schema, Name: tableName);
                if (!tablesBySchemaAndName.ContainsKey(tableKey))
                {
                    continue;
                }

                // The first catalog row for a pair builds the table from its size row, and later
                // rows for that pair only add a column. If there is no size row, the warning
                // repeats for each of that table's columns and the table is never cached.
                if (!Cache.TryGetValue(tableKey, out var table))
                {
                    if (!metadataByTable.TryGetValue(tableKey, out var mr))
                    {
                        _logger.LogWarning("Metadata not found for table {schema}.{tableName}", schema, tableName);
                        continue;
                    }
                    // Worked example: total_rows 2000 with table_size_mb 1 gives average_row_bytes
                    // 1048576 / 2000 = 524.288.
                    var totalRows = Convert.ToInt64(mr["total_rows"]);
                    var averageRowSize = Convert.ToDecimal(mr["average_row_bytes"]);
                    var tableSize = Convert.ToDecimal(mr["table_size_mb"]);
                    var tableDto = tablesBySchemaAndName.GetValueOrDefault(tableKey);
                    var database = tableDto?.Database ?? "UNKNOWN";
                    var targetDatabase = tableDto?.TargetDatabase;
                    table = new TableMetadataRedshift(database, schema, tableName, totalRows, averageRowSize, tableSize, targetDatabase, schema, tableName);
                    Cache[tableKey] = table;
                }

                var column = CreateColumn(row);
                table.AddColumn(column);
                _logger.LogDebug("Column added: '{column}' to table {table}", column, table);
            }

            // Iterates the whole Cache, so tables cached by earlier calls are checked again and
            // tracked again. The checker's result is stored on each table.
            foreach (var table in Cache.Values.Cast<TableMetadataRedshift>())
            {
                table.IsSnowflakeCompatible = await _checker.CheckTable(table);
                if (!table.IsSnowflakeCompatible)
                {
                    _logger.LogWarning($"Table '{table.Schema}.{table.Name}' is not compatible with Snowflake.");
                }
                TrackTableAnalysis(table);
            }

            _logger.LogInformation("Finished table analysis");
        }
        catch (Exception ex)
        {
            // The error is rethrown so the caller still sees the failure. Entries added to the
            // Cache before the error stay there.
            _logger.LogError(ex, "An error happened while analyzing tables");
            throw;
        }
    }

    /// <summary>
    /// Distinct schemas and names are joined separately. For example, (a,t1) and (b,t2) give
    /// Schemas "a,b" and Tables "t1,t2". A name that itself contains a comma would be split apart
    /// by STRING_TO_ARRAY.
    /// </summary>
    private static Dictionary<string, object?> BuildParameters(List<TableDto> filteredTables)
    {
        var schemas = filteredTables
            .Select(t => t.Schema)
            .Distinct()
            .ToList();
        var tables = filteredTables
            .Select(t => t.Name)
            .Distinct()
            .ToList();

        var parameters = new Dictionary<string, object?>
        {
            { "Schemas", string.Join(",", schemas) },
            { "Tables", string.Join(",", tables) }
        };
        return parameters;
    }

    /// <summary>
    /// The column is nullable only when is_nullable converts to exactly 1. The ordinal position is
    /// converted to an int.
    /// </summary>
    private static ColumnMetadata CreateColumn(Dictionary<string, object?> row)
    {
        var columnSourceType = row["data_type"]?.ToString();
        return new ColumnMetadataRedshift(row["column_name"]?.ToString(), columnSourceType, Convert.ToInt32(row["is_nullable"]) == 1, false, Convert.ToInt32(row["ordinal_position"]));
    }

    /// <summary>
    /// Sizes use the invariant culture so the decimal separator is always '.'. ColumnDataTypes is a
    /// JSON map from source type to column count, for example {"integer":3,"varchar":1}.
    /// </summary>
    private void TrackTableAnalysis(TableMetadataRedshift tableMetadata)
    {
        _telemetryService.TrackTableMigrationEvent(TelemetryEventNames.TableAnalysis, new Dictionary<string, string>
        {
            { "TableName", tableMetadata.Name },
            { "TotalRows", tableMetadata.TotalRows.ToString() },
            { "AverageRowSizeInBytes", tableMetadata.AverageRowSizeInBytes.ToString(CultureInfo.InvariantCulture) },
            { "TotalTableSizeInMb", tableMetadata.TotalTableSizeInMb.ToString(CultureInfo.InvariantCulture) },
            { "ColumnCount", tableMetadata.Columns.Count.ToString() },
            { "ColumnDataTypes", JsonSerializer.Serialize(tableMetadata.Columns.GroupBy(c => c.SourceType).ToDictionary(g => g.Key, g => g.Count()))},
            { "IsSnowflakeCompatible", tableMetadata.IsSnowflakeCompatible.ToString() }
        });
    }
}
