namespace Snowflake.SnowConvert.Jobs.Services.Reports;

using System.IO.Abstractions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Results;

/// <summary>
/// Template base for the per-job single-file CSV reports. Holds the log + filesystem dependencies
/// exactly once and factors the invariant &quot;format rows → write CSV → debug-log → wrap errors&quot;
/// pipeline, so each job's writer only supplies its row-object mapping.
///
/// Naming convention: subclasses own a distinct <see cref="FilePrefix"/> (the file-name lead-in)
/// and decorate their row type with the CsvHelper attributes.
/// The file extension is emitted as <c>.csv</c>, using CsvHelper's attribute-driven column names.
/// </summary>
public abstract class CsvReportWriterBase<TResult, TRow>
{
    /// <summary>
    /// Used for the debug line after writing and for the warning when writing fails.
    /// </summary>
    private readonly ILogger _logger;
    private readonly IFileSystem _fileSystem;
    /// <summary>
    /// Matches CsvReportHelper.CsvFileExtension; both must change together.
    /// </summary>
    private const string CsvFileExtension = ".csv";

    protected CsvReportWriterBase(ILogger logger, IFileSystem fileSystem)
    {
        _logger = logger;
        _fileSystem = fileSystem;
    }

    /// <summary>File-name lead-in, e.g. <c>SC_Assessment_DataMigration_Extraction</c>.</summary>
    protected abstract string FilePrefix { get; }

    /// <summary>Maps a job result to its serializable row objects.</summary>
    protected abstract IEnumerable<TRow> MapToRows(TResult result);

    /// <summary>Total rows reported in the debug log line (usually the same count as the CSV rows).</summary>
    protected abstract int CountItems(TResult result);

    /// <summary>
    /// Writes the report file and returns its absolute path. On any failure returns a failure
    /// result; the caller decides whether that is fatal.
    /// </summary>
    public Result<string> WriteReport(string reportsDir, TResult result)
    {
        try
        {
            // Rows are materialized before the file is created, so a mapping failure leaves no
            // empty report behind.
            var rows = MapToRows(result).ToList();
            // The timestamped name never replaces an earlier report; a clash gets a numeric suffix
            // instead.
            var (stream, filePath) = LogReportHelper.CreateTimestampedFile(_fileSystem, reportsDir, FilePrefix, CsvFileExtension);
            using (stream)
            {
                CsvReportHelper.WriteCsvFile(stream, rows);
                _logger.LogDebug("{FilePrefix} CSV report written to {FilePath}: total={Total}", FilePrefix, filePath, CountItems(result));
                // Success is returned only after the CSV write has completed without throwing.
                return Result<string>.Success(filePath);
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to write {FilePrefix} CSV report to {ReportsDir}", FilePrefix, reportsDir);
            // All exceptions become one failure code; only the message keeps the cause, and the
            // file may already exist partly written.
            return Result<string>.Failure("RPT0005", ex.Message);
        }
    }
}
