/*
 * Pre-migration handler that runs the table analyzer over the tables in the migration settings. It
 * records Successful, or Failed with a generic message if the analyzer throws; the exception
 * itself goes only to the log.
 */
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.Analyzers;
using Snowflake.DataMigrator.Core.Infrastructure;

namespace Snowflake.DataMigrator.Core.PreMigration;

public class AnalyzeTablesHandler : PreMigrationHandler
{
    private readonly ITableAnalyzer _tableAnalyzer;
    private readonly ILogger<AnalyzeTablesHandler> _logger;
    private readonly MigrationSettings _migrationSettings;

    public AnalyzeTablesHandler(MigrationSettings settings, ITableAnalyzer tableAnalyzer, ILogger<AnalyzeTablesHandler> logger) : base("Tables Analyzer")
    {
        _migrationSettings = settings;
        _tableAnalyzer = tableAnalyzer;
        _logger = logger;
    }

    public override async Task RunAsync()
    {
        try
        {
            // Any exception from the analyzer is caught below and turned into a status, so
            // RunAsync does not throw on analyzer errors.
            await _tableAnalyzer.AnalyzeTablesAsync(_migrationSettings.Tables);
            UpdateStatus(PreMigrationHandlerStatus.Successful);
        }
        catch (Exception e)
        {
            var error = "An error happened while analyzing tables";
            _logger.LogError(e, error);
            UpdateStatus(PreMigrationHandlerStatus.Failed, error + ". Check the logs for more details.");
        }
    }
}
