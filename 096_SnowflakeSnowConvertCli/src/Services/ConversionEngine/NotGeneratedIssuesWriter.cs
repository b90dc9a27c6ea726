using System.Globalization;
using CsvHelper;
using CsvHelper.Configuration;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

// Declared beside IConversionSummaryWriter, in the namespace `code convert` imports.
namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>
/// A code unit the engine reported as converted but whose converted file is missing:
/// <paramref name="ParentFile"/> is its source path relative to the source folder, with
/// forward slashes.
/// </summary>
public sealed record NotGeneratedFile(string ParentFile, string? Name, string? CodeUnitId);

/// <summary>
/// Adds one SSC-EWI-0005 row per file that was not generated to the run's Issues report.
/// </summary>
public interface INotGeneratedIssuesWriter
{
    /// <summary>
    /// Appends the rows to the newest <c>Issues.*.csv</c> written at or after
    /// <paramref name="notBeforeUtc"/> and returns its path.
    /// </summary>
    Result<string> Append(string projectRoot, IReadOnlyList<NotGeneratedFile> files, DateTime notBeforeUtc);
}

public sealed class NotGeneratedIssuesWriter(
    IFileSystemService fileSystem,
    ILogger<NotGeneratedIssuesWriter> logger) : INotGeneratedIssuesWriter
{
    internal const string IssueCode = "SSC-EWI-0005";
    private const string IssuesFilePattern = "Issues.*.csv";

    public Result<string> Append(string projectRoot, IReadOnlyList<NotGeneratedFile> files, DateTime notBeforeUtc)
    {
        var issuesPath = FindIssuesReport(projectRoot, notBeforeUtc);
        if (issuesPath is null)
        {
            return Result<string>.Failure(
                ScErrors.Reports.ReportReadFailed,
                $"{IssuesFilePattern} written by this run not found under {projectRoot}");
        }

        try
        {
            string existing = fileSystem.ReadAllText(issuesPath);
            var header = ReadHeader(existing);
            if (header is null || Array.FindIndex(header, h => string.Equals(h, "Code", StringComparison.OrdinalIgnoreCase)) < 0)
            {
                return Result<string>.Failure(ScErrors.Reports.ReportReadFailed, $"{issuesPath} has no issues header");
            }

            using var text = new StringWriter(CultureInfo.InvariantCulture);
            using (var csv = new CsvWriter(text, new CsvConfiguration(CultureInfo.InvariantCulture)))
            {
                foreach (var file in files)
                {
                    foreach (var column in header)
                    {
                        csv.WriteField(ValueFor(column, file));
                    }

                    csv.NextRecord();
                }
            }

            string separator = existing.Length == 0 || existing.EndsWith('\n') ? string.Empty : Environment.NewLine;
            fileSystem.WriteAllText(issuesPath, existing + separator + text);
            logger.LogInformation(
                "Recorded {Count} code unit(s) not generated as {Code} in {Path}",
                files.Count,
                IssueCode,
                issuesPath);
            return Result<string>.Success(issuesPath);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException or CsvHelperException)
        {
            logger.LogWarning(exception, "Could not append to {Path}", issuesPath);
            return Result<string>.Failure(ScErrors.Reports.ReportWriteFailed, exception.Message);
        }
    }

    /// <summary>
    /// The report directories are searched in their priority order; within one, the newest file
    /// written since the cutoff wins.
    /// </summary>
    private string? FindIssuesReport(string projectRoot, DateTime notBeforeUtc)
    {
        foreach (string searchPath in ProjectPaths.SnowConvertReportSearchPaths)
        {
            string directory = Path.Combine(projectRoot, searchPath);
            if (!fileSystem.DirectoryExists(directory))
            {
                continue;
            }

            var newest = ReportFreshness
                .WrittenSince(
                    fileSystem.GetFiles(directory, IssuesFilePattern, SearchOption.TopDirectoryOnly),
                    notBeforeUtc,
                    fileSystem.GetLastWriteTimeUtc)
                .OrderByDescending(path => ReportFreshness.LastWriteTimeUtc(path, fileSystem.GetLastWriteTimeUtc))
                .FirstOrDefault();
            if (newest is not null)
            {
                return newest;
            }
        }

        return null;
    }

    private static string[]? ReadHeader(string content)
    {
        using var reader = new StringReader(content);
        using var csv = new CsvReader(reader, new CsvConfiguration(CultureInfo.InvariantCulture));
        return csv.Read() && csv.ReadHeader() ? csv.HeaderRecord : null;
    }

    /// <summary>
    /// Columns of the Issues report that this row fills; any other column stays empty.
    /// </summary>
    private static string ValueFor(string column, NotGeneratedFile file) => column switch
    {
        "Code" => IssueCode,
        "ParentFile" => file.ParentFile,
        "Code Unit Name" => file.Name ?? string.Empty,
        "Code Unit Id" => file.CodeUnitId ?? string.Empty,
        _ => string.Empty,
    };
}
