/*
 * Creates the output directory, then writes the migration state's error rows and
 * progress-with-error rows to two CSV files through the shared CSV helper on the injected file
 * system. It logs both row counts at debug level and returns them as a tuple.
 */
using System.IO.Abstractions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Cloud.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

/// <summary>Writes the Cloud Data Migration detail CSVs (errors.csv, progress.csv).</summary>
public class CloudDataMigrationCsvReportWriter
{
    private readonly ILogger<CloudDataMigrationCsvReportWriter> _logger;
    private readonly IFileSystem _fileSystem;

    public const string ErrorsFileName = "errors.csv";
    public const string ProgressFileName = "progress.csv";

    public CloudDataMigrationCsvReportWriter(
        ILogger<CloudDataMigrationCsvReportWriter> logger,
        IFileSystem fileSystem)
    {
        _logger = logger;
        _fileSystem = fileSystem;
    }

    public (int ErrorCount, int ProgressCount) WriteReports(string outputDir, CloudDataMigrationState state)
    {
        // Created unconditionally, before either write, so both file paths resolve into an
        // existing folder.
        _fileSystem.Directory.CreateDirectory(outputDir);

        var errorCount = CsvReportHelper.WriteCsvFile(_fileSystem, _fileSystem.Path.Combine(outputDir, ErrorsFileName), state.ErrorRows);
        var progressCount = CsvReportHelper.WriteCsvFile(_fileSystem, _fileSystem.Path.Combine(outputDir, ProgressFileName), state.ProgressWithErrorRows);

        _logger.LogDebug("CSV reports written to {OutputDir}: errors={ErrorCount}, progress={ProgressCount}",
                         outputDir, errorCount, progressCount);
        // Both counts are the helper's return values, with the errors count first in the tuple.
        return (errorCount, progressCount);
    }
}
