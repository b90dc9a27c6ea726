/*
 * Analyzes SQL Server tables for the migration. AnalyzeTablesAsync drops the tables already in
 * Cache and joins the rest into one comma-separated schema.name list. It builds a column query and
 * a size query from the templates through the keyed query builder, then runs both on the SQL
 * Server executor. Size rows are indexed by table; each column row creates its table's
 * TableMetadata the first time that table appears and adds a column built by CreateColumn. Cache
 * is both the store GetTable reads and the filter for later calls, and telemetry is sent only for
 * tables created in the current call.
 */
using System.Globalization;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DataTypeMappers;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Configuration;
using Snowflake.DataMigrator.Core.Infrastructure.Dtos;
using Snowflake.DataMigrator.Core.Infrastructure.Telemetry;

namespace Snowflake.DataMigrator.Core.Analyzers;

/// <summary>
/// Reads the columns (with their key, index and identity flags) and the row count and size of the
/// requested SQL Server tables. Table names are matched without regard to case, as SQL Server's
/// default collation does.
/// </summary>
public class SqlServerTableAnalyzer : ITableAnalyzer
{
    /// <summary>
    /// One row per column of each requested table. Alias types report their base type; CLR types
    /// (geography, geometry ...) report their own name. A column can be part of the primary key,
    /// of the clustered index and of a unique index at the same time.
    /// </summary>
    private const string ExtractColumnsQueryTemplate = """
        WITH {TABLE_SPLIT_CTE},
        RequestedTables AS (
            SELECT t.object_id, s.name AS TABLE_SCHEMA, t.name AS TABLE_NAME
            FROM sys.tables t
            JOIN sys.schemas s ON s.schema_id = t.schema_id
            WHERE s.name + '.' + t.name IN (SELECT SPLIT_VALUE FROM StringSplitCTE)
        )
        SELECT
            rt.TABLE_SCHEMA,
            rt.TABLE_NAME,
            c.name AS COLUMN_NAME,
            CASE WHEN ty.is_user_defined = 1 AND ty.is_assembly_type = 0
                 THEN TYPE_NAME(c.system_type_id) ELSE ty.name END AS DATA_TYPE,
            CAST(c.is_nullable AS INT) AS IS_NULLABLE,
            CAST(c.is_identity AS INT) AS IS_IDENTITY,
            c.column_id AS ORDINAL_POSITION,
            pk.key_ordinal AS PRIMARY_KEY_ORDINAL,
            ci.key_ordinal AS CLUSTERED_INDEX_ORDINAL,
            CASE WHEN EXISTS (
                SELECT 1
                FROM sys.indexes ui
                JOIN sys.index_columns uic ON uic.object_id = ui.object_id AND uic.index_id = ui.index_id
                WHERE ui.object_id = rt.object_id AND ui.is_unique = 1 AND ui.is_primary_key = 0
                  AND uic.column_id = c.column_id AND uic.is_included_column = 0
            ) THEN 1 ELSE 0 END AS IS_UNIQUE_INDEX
        FROM RequestedTables rt
        JOIN sys.columns c ON c.object_id = rt.object_id
        JOIN sys.types ty ON ty.user_type_id = c.user_type_id
        OUTER APPLY (
            SELECT ic.key_ordinal
            FROM sys.indexes i
            JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id
            WHERE i.object_id = rt.object_id AND i.is_primary_key = 1 AND ic.column_id = c.column_id
        ) pk
        OUTER APPLY (
            SELECT ic.key_ordinal
            FROM sys.indexes i
            JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id
            WHERE i.object_id = rt.object_id AND i.type = 1 AND ic.column_id = c.column_id AND ic.key_ordinal > 0
        ) ci
        ORDER BY rt.TABLE_SCHEMA, rt.TABLE_NAME, c.column_id;
        """;

    /// <summary>
    /// Rows and size come from the heap or clustered index partitions (index 0 or 1), which hold
    /// the table data; pages are 8 KB. Tables without statistics (memory-optimized) report 0.
    /// </summary>
    private const string ExtractMetadataQueryTemplate = """
        WITH {TABLE_SPLIT_CTE},
        RequestedTables AS (
            SELECT t.object_id, s.name AS TABLE_SCHEMA, t.name AS TABLE_NAME
            FROM sys.tables t
            JOIN sys.schemas s ON s.schema_id = t.schema_id
            WHERE s.name + '.' + t.name IN (SELECT SPLIT_VALUE FROM StringSplitCTE)
        ),
        TableStats AS (
            SELECT
                rt.TABLE_SCHEMA,
                rt.TABLE_NAME,
                CAST(ISNULL(SUM(ps.row_count), 0) AS BIGINT) AS TOTAL_ROWS,
                CAST(ISNULL(SUM(ps.used_page_count), 0) AS BIGINT) * 8192 AS TOTAL_BYTES
            FROM RequestedTables rt
            LEFT JOIN sys.dm_db_partition_stats ps ON ps.object_id = rt.object_id AND ps.index_id IN (0, 1)
            GROUP BY rt.TABLE_SCHEMA, rt.TABLE_NAME
        )
        SELECT
            TABLE_SCHEMA,
            TABLE_NAME,
            TOTAL_ROWS,
            CAST(TOTAL_BYTES / 1048576.0 AS DECIMAL(38, 6)) AS TABLE_SIZE_MB,
            CASE WHEN TOTAL_ROWS > 0 THEN CAST(TOTAL_BYTES * 1.0 / TOTAL_ROWS AS DECIMAL(38, 6)) ELSE 0 END AS AVERAGE_ROW_BYTES
        FROM TableStats;
        """;

    private readonly IDbExecutor _dbExecutor;
    private readonly IQueryBuilder _queryBuilder;
    private readonly IDataTypeMapper _dataTypeMapper;
    private readonly ILogger<SqlServerTableAnalyzer> _logger;
    private readonly IDataMigrationTelemetryService _telemetryService;
    /// <summary>
    /// Supplies TableAnalysisTimeoutSeconds, which both analysis queries use.
    /// </summary>
    private readonly TimeoutConfiguration _timeoutConfiguration;

    public SqlServerTableAnalyzer(
        [FromKeyedServices("sqlserver")] IDbExecutor sqlServerDbExecutor,
        [FromKeyedServices("sqlserver")] IQueryBuilder queryBuilder,
        IDataTypeMapper dataTypeMapper,
        ILogger<SqlServerTableAnalyzer> logger,
        IDataMigrationTelemetryService telemetryService,
        TimeoutConfiguration timeoutConfiguration)
    {
        _dbExecutor = sqlServerDbExecutor;
        _queryBuilder = queryBuilder;
        _dataTypeMapper = dataTypeMapper;
        _logger = logger;
        _telemetryService = telemetryService;
        _timeoutConfiguration = timeoutConfiguration;
        // The cache uses SchemaTableComparer, as the lookup dictionaries in AnalyzeTablesAsync do,
        // so keys built from server rows and keys built from requests are compared the same way
        // everywhere.
        Cache = new Dictionary<(string Schema, string Name), TableMetadata>(new SchemaTableComparer(false));
    }

    /// <summary>
    /// Grows across calls. A table that was not found is never stored, so a later call asks the
    /// server for it again.
    /// </summary>
    public IDictionary<(string Schema, string Name), TableMetadata> Cache { get; }

    public TableMetadata GetTable(string schema, string name)
    {
        // Null when the table was never analyzed or was not found on the server.
        return Cache.TryGetValue((schema, name), out var tableMetadata) ? tableMetadata : null!;
    }

    public async Task AnalyzeTablesAsync(IReadOnlyCollection<TableDto> tables)
    {
        _logger.LogInformation("Starting to analyze tables");
        try
        {
            // Only tables not yet cached are queried; a table requested twice in the same list
            // stays here and is collapsed below.
            var filteredTables = tables.Where(t => !Cache.ContainsKey((t.Schema, t.Name))).ToList();
            // When every requested table is already cached, or the list is empty, no query runs
            // and no telemetry is sent.
            if (filteredTables.Count == 0)
            {
                _logger.LogInformation("No tables were found after filtering; skipping analysis");
                return;
            }

            // For dbo.Orders and sales.Items this gives "dbo.Orders,sales.Items", and the query
            // matches each schema.name against these values. Distinct compares ordinally, so names
            // that differ only in case both stay in the list.
            var tableEntries = string.Join(",", filteredTables.Select(t => t.Schema + "." + t.Name).Distinct());
            // The column query comes back with its parameters, which carry the table list. The
            // metadata query is built without the list and is run below with those same
            // parameters.
            var (columnsQuery, parameters) = await _queryBuilder.BuildCompleteQueryAsync(ExtractColumnsQueryTemplate, tableEntries);
            var metadataQuery = await _queryBuilder.BuildQueryAsync(ExtractMetadataQueryTemplate);

            // Both queries share the table analysis timeout, and the size query runs only after
            // the column query has returned.
            var columnRows = await _dbExecutor.ExecuteQueryAsync(columnsQuery, parameters, _timeoutConfiguration.TableAnalysisTimeoutSeconds);
            var metadataRows = await _dbExecutor.ExecuteQueryAsync(metadataQuery, parameters, _timeoutConfiguration.TableAnalysisTimeoutSeconds);

            // One comparer instance serves both lookup dictionaries, so they match keys the way
            // Cache does.
            var comparer = new SchemaTableComparer(false);
            var metadataByTable = new Dictionary<(string Schema, string Name), Dictionary<string, object>>(comparer);
            foreach (var row in metadataRows)
            {
                // Assigning through the indexer lets a later row for the same table replace an
                // earlier one instead of throwing.
                metadataByTable[(Convert.ToString(row["TABLE_SCHEMA"])!, Convert.ToString(row["TABLE_NAME"])!)] = row;
            }

            var requestedTables = new Dictionary<(string Schema, string Name), TableDto>(comparer);
            foreach (var table in filteredTables)
            {
                // TryAdd keeps the first TableDto when the request holds the same table twice, so
                // that entry's database and target names are the ones used.
                requestedTables.TryAdd((table.Schema, table.Name), table);
            }

            var analyzedTables = new List<TableMetadata>();
            // Column rows arrive sorted by schema, table and column_id, so each table receives its
            // columns in ordinal order.
            foreach (var row in columnRows)
            {
                var tableKey = (Schema: Convert.ToString(row["TABLE_SCHEMA"])!, Name: Convert.ToString(row["TABLE_NAME"])!);
                // The first row of a table that is not cached creates its TableMetadata; later
                // rows of that table find it in Cache.
                if (!Cache.TryGetValue(tableKey, out var table))
                {
                    // A table with columns but no size row is skipped. Nothing is cached for it,
                    // so each of its column rows repeats this warning, and the table is also
                    // reported as not found below.
                    if (!metadataByTable.TryGetValue(tableKey, out var metadata))
                    {
                        _logger.LogWarning("Metadata not found for table {schema}.{tableName}", tableKey.Schema, tableKey.Name);
                        continue;
                    }

                    // Null when no request key matches the returned name; the table then gets the
                    // database "UNKNOWN" and null target names.
                    var tableDto = requestedTables.GetValueOrDefault(tableKey);
                    table = new TableMetadata(
                        tableDto?.Database ?? "UNKNOWN",
                        tableKey.Schema,
                        tableKey.Name,
                        Convert.ToInt64(metadata["TOTAL_ROWS"]),
                        Convert.ToDecimal(metadata["AVERAGE_ROW_BYTES"]),
                        Convert.ToDecimal(metadata["TABLE_SIZE_MB"]),
                        tableDto?.TargetDatabase,
                        tableDto?.TargetSchema,
                        tableDto?.TargetName);
                    // Stored before its columns are added; the following rows fill this same
                    // instance.
                    Cache[tableKey] = table;
                    // Collected so that telemetry covers only the tables first analyzed in this
                    // call.
                    analyzedTables.Add(table);
                }

                // Every row, including the one that created the table, adds exactly one column.
                var column = CreateColumn(row);
                table.AddColumn(column);
                _logger.LogDebug("Column added: '{column}' to table {table}", column, table);
            }

            // Runs after all rows are processed. A requested table still absent from Cache
            // produced no usable rows.
            foreach (var table in filteredTables.Where(t => !Cache.ContainsKey((t.Schema, t.Name))))
            {
                _logger.LogWarning("Table {schema}.{tableName} was not found on the SQL Server", table.Schema, table.Name);
            }

            // Telemetry is sent only after every column has been added, so ColumnCount and
            // ColumnDataTypes are complete.
            analyzedTables.ForEach(TrackTableAnalysis);
            _logger.LogInformation("Finished table analysis");
        }
        catch (Exception ex)
        {
            // The error is logged and then rethrown unchanged; tables cached before the failure
            // remain in Cache.
            _logger.LogError(ex, "An error happened while analyzing tables");
            throw;
        }
    }

    /// <summary>
    /// Maps one column row to a column. The source type is passed to the data type mapper for the
    /// target type and is also kept as given. The flags are 1/0 integers that the query casts from
    /// bits.
    /// </summary>
    private ColumnMetadataSqlServer CreateColumn(Dictionary<string, object> row)
    {
        var sourceType = Convert.ToString(row["DATA_TYPE"])!;
        var primaryKeyOrdinal = ToNullableInt(row["PRIMARY_KEY_ORDINAL"]);
        var clusteredIndexOrdinal = ToNullableInt(row["CLUSTERED_INDEX_ORDINAL"]);

        // The key ordinal takes the clustered index position before the primary key position. A
        // column at clustered ordinal 2 and key ordinal 1 gets 2, a key column outside the
        // clustered index gets 1, and a column in neither gets null.
        return new ColumnMetadataSqlServer(
            Convert.ToString(row["COLUMN_NAME"])!,
            _dataTypeMapper.MapType(sourceType),
            sourceType,
            Convert.ToInt32(row["IS_NULLABLE"]) == 1,
            primaryKeyOrdinal.HasValue,
            Convert.ToInt32(row["IS_IDENTITY"]) == 1,
            Convert.ToInt32(row["IS_UNIQUE_INDEX"]) == 1,
            clusteredIndexOrdinal.HasValue,
            Convert.ToInt32(row["ORDINAL_POSITION"]),
            clusteredIndexOrdinal ?? primaryKeyOrdinal);
    }

    /// <summary>
    /// The ordinal columns come from OUTER APPLY and are DBNull for a column outside the index.
    /// That value becomes null, so HasValue marks membership.
    /// </summary>
    private static int? ToNullableInt(object? value) => value is null or DBNull ? null : Convert.ToInt32(value);

    /// <summary>
    /// Sends one TableAnalysis event. ColumnDataTypes is a JSON count of columns per source type,
    /// such as {"int":3,"varchar":2}, and decimals use the invariant culture so their separator is
    /// a dot.
    /// </summary>
    private void TrackTableAnalysis(TableMetadata tableMetadata)
    {
        _telemetryService.TrackTableMigrationEvent(TelemetryEventNames.TableAnalysis, new Dictionary<string, string>
        {
            { "TableName", tableMetadata.Name },
            { "TotalRows", tableMetadata.TotalRows.ToString() },
            { "AverageRowSizeInBytes", tableMetadata.AverageRowSizeInBytes.ToString(CultureInfo.InvariantCulture) },
            { "TotalTableSizeInMb", tableMetadata.TotalTableSizeInMb.ToString(CultureInfo.InvariantCulture) },
            { "ColumnCount", tableMetadata.Columns.Count.ToString() },
            { "ColumnDataTypes", JsonSerializer.Serialize(tableMetadata.Columns.GroupBy(c => c.SourceType).ToDictionary(g => g.Key, g => g.Count())) }
        });
    }
}
