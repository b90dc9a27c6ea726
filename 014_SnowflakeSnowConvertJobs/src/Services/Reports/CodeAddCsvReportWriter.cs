using System.IO.Abstractions;
using CsvHelper.Configuration.Attributes;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

/// <summary>
/// CSV row model for Code Add reports. One row per original source file
/// the command addressed.
/// </summary>
public class AddReportRow
{
    [Name("FILE_NAME")]
    public string FileName { get; set; } = string.Empty;

    [Name("FILE_PATH")]
    public string FilePath { get; set; } = string.Empty;

    [Name("FILE_SIZE_BYTES")]
    public long FileSizeBytes { get; set; }

    [Name("STATUS")]
    public string Status { get; set; } = string.Empty;

    [Name("STAGE")]
    public string Stage { get; set; } = string.Empty;

    [Name("ERROR_MESSAGE")]
    public string ErrorMessage { get; set; } = string.Empty;
}

/// <summary>
/// Persists the per-file outcome of every <c>agent code add</c> invocation
/// to CSV reports prefixed with <c>AddReport</c>.
///
/// Status mapping:
/// <list type="bullet">
///   <item><see cref="CodeSplitExecutionStage.Succeeded"/>             → "Processed"</item>
///   <item><see cref="CodeSplitExecutionStage.ArrangeFailed"/>        → "Copied"</item>
///   <item><see cref="CodeSplitExecutionStage.ActivationFailed"/>     → "Copied"</item>
///   <item><see cref="CodeSplitExecutionStage.PostArrangeFailed"/>    → "Split"</item>
///   <item><see cref="CodeSplitExecutionStage.AssessmentFailed"/>     → "Split"</item>
///   <item><see cref="CodeSplitExecutionStage.AssessmentActivationFailed"/> → "Split"</item>
///   <item>any other stage → "Failed"</item>
/// </list>
/// </summary>
public class CodeAddCsvReportWriter : CsvReportWriterBase<CodeAddReportData, AddReportRow>, ICodeAddCsvReportWriter
{
    public const string ReportFilePrefix = "AddReport";

    // Status values persisted to CSV.
    internal const string StatusProcessed = "Processed";
    internal const string StatusCopied = "Copied";
    internal const string StatusSplit = "Split";
    internal const string StatusFailed = "Failed";

    public CodeAddCsvReportWriter(
        ILogger<CodeAddCsvReportWriter> logger,
        IFileSystem fileSystem)
        : base(logger, fileSystem)
    {
    }

    protected override string FilePrefix => ReportFilePrefix;

    /// <summary>Maps each per-file outcome to an <see cref="AddReportRow"/>.</summary>
    protected override IEnumerable<AddReportRow> MapToRows(CodeAddReportData data) =>
        data.Files.Select(f => MapToRow(f, data.Stage, data.ErrorMessage));

    /// <summary>
    /// Counts input files, which matches the row count since MapToRows emits exactly one row per
    /// file.
    /// </summary>
    protected override int CountItems(CodeAddReportData data) => data.Files.Count;

    internal static AddReportRow MapToRow(AddedFileEntry file, CodeSplitExecutionStage stage, string? errorMessage) =>
        new()
        {
            FileName = file.FileName,
            FilePath = file.RelativePath,
            FileSizeBytes = file.FileSizeBytes,
            Status = MapStatus(stage),
            Stage = stage.ToString(),
            ErrorMessage = stage == CodeSplitExecutionStage.Succeeded
                ? string.Empty
                : errorMessage ?? string.Empty,
        };

    /// <summary>
    /// Stages not listed here, including any added to the enum later, fall through to Failed.
    /// </summary>
    internal static string MapStatus(CodeSplitExecutionStage stage) => stage switch
    {
        CodeSplitExecutionStage.Succeeded => StatusProcessed,
        CodeSplitExecutionStage.ArrangeFailed => StatusCopied,
        CodeSplitExecutionStage.ActivationFailed => StatusCopied,
        CodeSplitExecutionStage.PostArrangeFailed => StatusSplit,
        CodeSplitExecutionStage.AssessmentFailed => StatusSplit,
        CodeSplitExecutionStage.AssessmentActivationFailed => StatusSplit,
        _ => StatusFailed,
    };
}
