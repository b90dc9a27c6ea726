/*
 * Records that carry a Code Add run's results and settings to the report writers: the added files
 * with their sizes, the run's single stage and error, and its options.
 */
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

public sealed record AddedFileEntry(
    string FileName,
    string RelativePath,
    long FileSizeBytes);

public sealed record CodeAddReportData(
    System.DateTime StartTime,
    System.DateTime EndTime,
    IReadOnlyList<AddedFileEntry> Files,
    CodeSplitExecutionStage Stage,
    string? ErrorMessage) : ITimestampedResult
{
    /// <summary>
    /// Summed again on each read; it is zero when there are no files.
    /// </summary>
    public long TotalSizeBytes => Files.Sum(f => f.FileSizeBytes);
}

public sealed record CodeAddReportOptions(
    string InputPath,
    bool Overwrite,
    bool CodeAlreadySplit,
    string? SourceId,
    string? SourceDialect);
