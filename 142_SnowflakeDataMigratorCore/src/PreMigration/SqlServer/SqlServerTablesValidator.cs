/*
 * Pre-migration check for the configured tables. It first rejects the list if the same schema and
 * table name appear more than once. It then sends all the names to SQL Server in one query and
 * fails with the list of any that INFORMATION_SCHEMA.TABLES does not contain. Failures are logged
 * as warnings and stored as the status error, and exceptions become a generic failure message.
 */
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Dtos;
using Snowflake.DataMigrator.Core.Infrastructure.Configuration;

namespace Snowflake.DataMigrator.Core.PreMigration.SqlServer;

public class SqlServerTablesValidator : PreMigrationHandler
{
    private readonly IDbExecutor _dbExecutor;
    private readonly IQueryBuilder _queryBuilder;
    private readonly ILogger<SqlServerTablesValidator> _logger;
    private readonly IReadOnlyCollection<TableDto> _tablesDtos;
    private readonly TimeoutConfiguration _timeoutConfiguration;
    private readonly bool _isCaseSensitive;

    public SqlServerTablesValidator([FromKeyedServices("sqlserver")] IDbExecutor dbExecutor,
        [FromKeyedServices("sqlserver")] IQueryBuilder queryBuilder,
        ILogger<SqlServerTablesValidator> logger,
        MigrationSettings settings,
        TimeoutConfiguration timeoutConfiguration) : base("SQL Server Tables Validator")
    {
        _dbExecutor = dbExecutor;
        _queryBuilder = queryBuilder;
        _logger = logger;
        _tablesDtos = settings.Tables;
        _timeoutConfiguration = timeoutConfiguration;
    }

    public override async Task RunAsync()
    {
        try
        {
            // Clone DTOs to avoid mutating original settings
            var tablesToValidate = _tablesDtos.Select(table =>
                new TableDto(table.Database, table.Schema, table.Name, table.TargetDatabase, table.TargetSchema, table.TargetName)).ToList();

            // Duplicates are checked before any query, so a repeated table fails without touching
            // the server.
            var duplicatedTablesList = FindDuplicateTables(tablesToValidate);
            if (duplicatedTablesList.Any())
            {
                var duplicatedTablesMessageBuilder = new StringBuilder();
                duplicatedTablesMessageBuilder.AppendLine("Found duplicate tables for SQL Server:");

                // Each duplicate is shown as schema.name on its own line; a table listed three
                // times appears twice.
                duplicatedTablesMessageBuilder.AppendJoin(
                    '\n', duplicatedTablesList.Select(table => table.Schema + "." + table.Name));
                _logger.LogWarning(duplicatedTablesMessageBuilder.ToString());
                UpdateStatus(PreMigrationHandlerStatus.Failed, duplicatedTablesMessageBuilder.ToString());
                return;
            }

            var rows = await GetTablesFromServer(tablesToValidate);
            var missingTables = GetMissingTables(rows);

            if (missingTables.Any())
            {
                var messageBuilder = new StringBuilder();
                messageBuilder.AppendLine("SQL Server tables not found:");
                // One line per missing table, using the identifier exactly as SQL Server returned
                // it.
                missingTables.ForEach(missingTable => messageBuilder.AppendLine(missingTable));
                _logger.LogWarning(messageBuilder.ToString());
                UpdateStatus(PreMigrationHandlerStatus.Failed, messageBuilder.ToString());
                return;
            }

            UpdateStatus(PreMigrationHandlerStatus.Successful);
        }
        catch (Exception e)
        {
            var error = "An exception occurred while verifying the SQL Server tables";
            _logger.LogError(e, error);
            UpdateStatus(PreMigrationHandlerStatus.Failed, error + ". Check the logs for more details.");
        }
    }

    /// <summary>
    /// Sends the names as one comma-joined string, so dbo.Orders and sales.Customers become
    /// "dbo.Orders,sales.Customers". The query builder replaces {TABLE_SPLIT_CTE} and supplies the
    /// parameters. The SQL reads StringSplitCTE and its SPLIT_VALUE column, so the CTE the builder
    /// inserts must use those names. Each pair comes back as one row with an EXISTS_FLAG of 1 or 0,
    /// found by matching TABLE_SCHEMA + '.' + TABLE_NAME.
    /// </summary>
    private async Task<List<Dictionary<string, object>>> GetTablesFromServer(
        List<TableDto> tablesToValidate)
    {
        var schemaTablePairs = string.Join(",",
            tablesToValidate.Select(t => t.Schema + "." + t.Name));

        var (sql, parameters) = await _queryBuilder.BuildCompleteQueryAsync("""
                           WITH {TABLE_SPLIT_CTE},
                           SchemaTablePairs AS (
                               SELECT SPLIT_VALUE AS SchemaTablePair
                               FROM StringSplitCTE
                           )
                           SELECT 
                               stp.SchemaTablePair AS TABLE_IDENTIFIER,
                               CASE 
                                   WHEN EXISTS (
                                       SELECT 1 FROM INFORMATION_SCHEMA.TABLES t
                                       WHERE t.TABLE_SCHEMA + '.' + t.TABLE_NAME = stp.SchemaTablePair
                                   ) 
                                   THEN 1 ELSE 0 
                               END AS EXISTS_FLAG
                           FROM SchemaTablePairs stp;
                           """, schemaTablePairs);

        // Runs with the table-validation timeout from configuration.
        return await this._dbExecutor.ExecuteQueryAsync(sql, parameters, _timeoutConfiguration.TableValidationTimeoutSeconds);
    }

    /// <summary>
    /// Returns every entry whose schema and name were already seen, using a false result from
    /// TryAdd as the duplicate test. The database is not part of the key, so the same schema and
    /// name in two databases count as a duplicate. Example: for dbo.A, dbo.B, dbo.A, the third
    /// entry fails TryAdd and the result is one dbo.A.
    /// </summary>
    private List<TableDto> FindDuplicateTables(List<TableDto> tablesToValidate)
    {
        var uniqueTables = new Dictionary<(string, string), TableDto>(new Analyzers.SchemaTableComparer(_isCaseSensitive));
        // ToList runs the Where exactly once, so each table is offered to the dictionary a single
        // time, in list order.
        var duplicatedTables = tablesToValidate
            .Where(table =>
                !uniqueTables.TryAdd((table.Schema, table.Name), table)
            ).ToList();

        return duplicatedTables;
    }

    /// <summary>
    /// Collects the identifier of every row whose EXISTS_FLAG is 0; the list is empty when all
    /// tables exist.
    /// </summary>
    private static List<string> GetMissingTables(List<Dictionary<string, object>> rows)
    {
        var missingTables = new List<string>();
        rows.ForEach(row =>
        {
            // Convert.ToBoolean maps a flag of 0 to false and 1 to true.
            var tableName = Convert.ToString(row["TABLE_IDENTIFIER"])!;
            var exists = Convert.ToBoolean(row["EXISTS_FLAG"]);
            if (!exists)
            {
                missingTables.Add(tableName);
            }
        });
        return missingTables;
    }
}
