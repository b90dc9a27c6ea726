/*
 * Turns each extracted object file of an extraction result into one ExtractionReportRow, in the
 * result's order; the rows and the item count are handed to CsvReportWriterBase.
 */
using System.IO.Abstractions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

/// <summary>
/// Generates a CSV report for a code extraction run.
/// </summary>
public class CodeExtractionCsvReportWriter : CsvReportWriterBase<CodeExtractionResult, ExtractionReportRow>, ICodeExtractionCsvReportWriter
{
    public const string ReportFilePrefix = "ExtractionReport";

    // Cell status values. Extracted/Skipped/Failed are the only values that appear
    // in this report.
    private const string StatusExtracted = "Extracted";
    private const string StatusSkipped = "Skipped";
    private const string StatusFailed = "Failed";

    public CodeExtractionCsvReportWriter(ILogger<CodeExtractionCsvReportWriter> logger, IFileSystem fileSystem)
        : base(logger, fileSystem)
    {
    }

    protected override string FilePrefix => ReportFilePrefix;

    protected override IEnumerable<ExtractionReportRow> MapToRows(CodeExtractionResult result)
    {
        return result.ExtractedObjectFiles.Select(MapToRow);
    }

    protected override int CountItems(CodeExtractionResult result) => result.ExtractedObjectFiles.Count;

    /// <summary>
    /// Skipped takes precedence over Success: a skipped file always gets Skipped and the fixed
    /// overwrite message, ignoring any error message; otherwise Success gives Extracted, else
    /// Failed. A null selector or error message becomes an empty cell.
    /// </summary>
    internal static ExtractionReportRow MapToRow(ObjectFileResult file)
    {
        return new ExtractionReportRow
        {
            ObjectName = file.ObjectName,
            ObjectType = file.ObjectType.ToString(),
            Schema = file.Selector?.ParentSchema ?? string.Empty,
            FilePath = file.FilePath,
            Status = file.Skipped ? StatusSkipped : file.Success ? StatusExtracted : StatusFailed,
            ErrorMessage = file.Skipped ? "File already exists (use --overwrite to replace)" : file.ErrorMessage ?? string.Empty,
        };
    }
}
