using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Cloud.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

/// <summary>
/// Describes a detail report that could not be written and why, so a caller can surface a warning with fully-specific text.
/// </summary>
/// <param name="FileName">The report's CSV file name.</param>
/// <param name="Reason">The cause, as reported by the underlying read or write exception.</param>
public sealed record ReportExportFailure(string FileName, string Reason)
{
    /// <summary>The user-facing warning text for this failure.</summary>
    public string ToWarningMessage() => $"Could not write the {FileName} report: {Reason}";
}

/// <summary>
/// Writes Cloud Data Validation results as CSV files (one per concern).
/// Each summary report creates the directory if needed but is skipped when
/// it has no rows.
///
/// The streamed row-validation detail reports are written separately via
/// <see cref="WriteResultDetailReportsAsync"/>. A single report that cannot be
/// written is reported back as a <see cref="ReportExportFailure"/> (with its
/// cause) rather than thrown, so the caller can log a fully-specific
/// warning and the second report still gets its chance.
/// </summary>
public class CloudDataValidationCsvReportWriter
{
    private readonly ILogger<CloudDataValidationCsvReportWriter> _logger;
    private readonly System.IO.Abstractions.IFileSystem _fileSystem;

    public const string ResultsFileName = "results.csv";
    public const string SchemaValidationResultsFileName = "schema-validation-results.csv";
    public const string MetricsValidationResultsFileName = "metrics-validation-results.csv";
    public const string RowValidationSummaryFileName = "row-validation-summary.csv";
    public const string RowValidationResultsFileName = "row-validation-results.csv";
    public const string CellValidationResultsFileName = "cell-validation-results.csv";
    public const string DataValidationErrorsFileName = "data-validation-errors.csv";

    /// <summary>Warning code emitted when a detail report cannot be written.</summary>
    public const string ReportExportFailedWarningCode = "DATA_VALIDATION_REPORT_EXPORT_FAILED";

    public CloudDataValidationCsvReportWriter(
        ILogger<CloudDataValidationCsvReportWriter> logger,
        System.IO.Abstractions.IFileSystem fileSystem)
    {
        _logger = logger;
        _fileSystem = fileSystem;
    }

    /// <summary>Writes the bounded summary reports; each is skipped when it has no rows.</summary>
    public void WriteReports(string outputDir, CloudDataValidationState state)
    {
        // Projection is lazy; WriteIfAny materialises it once with ToList.
        var tableRows = state.TableStates.Select(t => new TableValidationReportRow(
            t.TableName,
            t.Status.ToString(),
            t.SchemaValidated,
            t.MetricsValidated,
            t.RowsValidated,
            t.ErrorMessage));

        var resultsCount = WriteIfAny(outputDir, ResultsFileName, tableRows);
        var schemaCount = WriteIfAny(outputDir, SchemaValidationResultsFileName, state.SchemaValidationResults);
        var metricsCount = WriteIfAny(outputDir, MetricsValidationResultsFileName, state.MetricsValidationResults);
        var rowSummaryCount = WriteIfAny(outputDir, RowValidationSummaryFileName, state.RowValidationSummary);
        var errorsCount = WriteIfAny(outputDir, DataValidationErrorsFileName, state.DataValidationErrors);

        _logger.LogDebug(
            "CSV reports written to {OutputDir}: results={R}, schema={S}, metrics={M}, rowSummary={RS}, errors={E}",
            outputDir, resultsCount, schemaCount, metricsCount, rowSummaryCount, errorsCount);
    }

    /// <summary>
    /// Opens the run's detail result streams via the supplied opener and writes both detail CSVs.
    /// Each report is written independently — a read or write failure of one does not stop the other — and is reported back as a
    /// <see cref="ReportExportFailure"/>. Cancellation is not caught.
    /// </summary>
    public async Task<IReadOnlyList<ReportExportFailure>> WriteResultDetailReportsAsync(
        string outputDir,
        System.Func<CancellationToken, Task<ValidationResultDetailStreams>> openDetails,
        CancellationToken cancellationToken = default)
    {
        ValidationResultDetailStreams details;
        try
        {
            // Opening is guarded separately so that a failure here reports both detail files
            // instead of throwing.
            details = await openDetails(cancellationToken);
        }
        catch (Exception ex) when (ex is not System.OperationCanceledException)
        {
            _logger.LogWarning(ex, "Failed to open the row and cell validation results for {OutputDir}", outputDir);
            return
            [
                new ReportExportFailure(RowValidationResultsFileName, ex.Message),
                new ReportExportFailure(CellValidationResultsFileName, ex.Message),
            ];
        }

        var failures = new List<ReportExportFailure>();
        // Run one after another; a failure in the row report is recorded and the cell report still
        // runs.
        await StreamOneAsync(outputDir, RowValidationResultsFileName, details.RowResults, failures, cancellationToken);
        await StreamOneAsync(outputDir, CellValidationResultsFileName, details.CellResults, failures, cancellationToken);
        return failures;
    }

    private async Task StreamOneAsync<TRow>(string outputDir, string fileName, System.Collections.Generic.IAsyncEnumerable<TRow> rows,
                                            List<ReportExportFailure> failures, CancellationToken cancellationToken)
    {
        try
        {
            var count = await CsvReportHelper.StreamCsvFileIfAnyAsync(
                _fileSystem, outputDir, _fileSystem.Path.Combine(outputDir, fileName), rows, cancellationToken);
            _logger.LogDebug("CSV report {FileName} written to {OutputDir}: {Count} rows", fileName, outputDir, count);
        }
        catch (Exception ex) when (ex is not System.OperationCanceledException)
        {
            _logger.LogWarning(ex, "Failed to write CSV report {FileName} to {OutputDir}", fileName, outputDir);
            failures.Add(new ReportExportFailure(fileName, ex.Message));
        }
    }

    private int WriteIfAny<TRow>(string outputDir, string fileName, IEnumerable<TRow> rows)
    {
        // Reuses an existing list to avoid a second enumeration; anything else is buffered once so
        // Count and the write see the same rows.
        var list = rows as IReadOnlyList<TRow> ?? rows.ToList();
        // No rows means no file and no directory; the count 0 is still returned for logging.
        if (list.Count == 0)
        {
            return 0;
        }

        _fileSystem.Directory.CreateDirectory(outputDir);
        return CsvReportHelper.WriteCsvFile(_fileSystem, _fileSystem.Path.Combine(outputDir, fileName), list);
    }
}
