using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Databases.Abstractions.Models.Reports;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Jobs.Services.Readers;

public sealed class ReportsReader : IReportsReader
{
    private readonly IFileSystemService _fileSystemService;
    private readonly IListReaderService _csvReaderService;

    public ReportsReader(
        IFileSystemService fileSystemService,
        IListReaderService csvReaderService,
        ILogger<ReportsReader> logger)
    {
        _fileSystemService = fileSystemService;
        _csvReaderService = csvReaderService;
    }

    /// <summary>
    /// Glob pattern for the TopLevelCodeUnits CSV emitted by all conversion sources.
    /// </summary>
    public const string TopLevelCodeUnitsGlob = "TopLevelCodeUnits.*.csv";

    /// <summary>
    /// Glob pattern for the ObjectReferences CSV emitted by source conversion (Redshift, Teradata, BigQuery).
    /// </summary>
    public const string ObjectReferencesGlob = "ObjectReferences.*.csv";

    /// <summary>
    /// Glob pattern for the Issues CSV emitted by all conversion sources.
    /// </summary>
    public const string IssuesGlob = "Issues.*.csv";

    /// <summary>
    /// Between the conversion's top-level-code-units (discovery) report and its read-only
    /// <c>.NA</c>-suffixed counterpart (per-unit dep resolution), pick the discovery CSV so callers see the
    /// complete CodeUnitId list rather than N/A sentinel rows.
    /// </summary>
    internal static string SelectLatestReportFile(string[] candidateFiles)
    {
        // With no candidates this returns null, which ResolveReportFilePath turns into an RPT0002
        // failure.
        if (candidateFiles.Length <= 1)
        {
            return candidateFiles.Length == 0 ? null! : candidateFiles[0];
        }

        // Drops ".NA" files, then takes the name that sorts highest ignoring case, for example
        // "TopLevelCodeUnits.b.csv" over "TopLevelCodeUnits.a.csv".
        var preferred = candidateFiles
            .Where(f => !Path.GetFileNameWithoutExtension(f).EndsWith(".NA", StringComparison.Ordinal))
            .OrderByDescending(Path.GetFileName, StringComparer.OrdinalIgnoreCase)
            .FirstOrDefault();

        // If every candidate ends in ".NA", the first listed file is used rather than failing.
        return preferred ?? candidateFiles[0];
    }

    public Result<IReadOnlyList<TopLevelCodeUnitRecord>> LoadCodeUnits(string reportsDirectory)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(reportsDirectory);

        var resolvedPath = ResolveReportFilePath(reportsDirectory, TopLevelCodeUnitsGlob);
        if (!resolvedPath.Ok) return Result<IReadOnlyList<TopLevelCodeUnitRecord>>.Failure(resolvedPath.Error);

        if (!_csvReaderService.ReadAll<TopLevelCodeUnitRecord>(resolvedPath.Data)
            .TryRead(out var records, out var error))
            return Result<IReadOnlyList<TopLevelCodeUnitRecord>>.Failure(error);

        // N/A sentinels mean "analyzer produced no unit for this row"; adding them would silently burn an
        // iteration and emit a "no object ref" skip for a unit that never existed.
        var filtered = records
            .Where(r => !string.IsNullOrWhiteSpace(r.CodeUnitId)
                && !r.CodeUnitId.Equals("N/A", StringComparison.OrdinalIgnoreCase))
            .ToList();

        return Result<IReadOnlyList<TopLevelCodeUnitRecord>>.Success(filtered);
    }

    public Result<IReadOnlyList<ObjectReferenceRecord>> LoadObjectReferences(string reportsDirectory)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(reportsDirectory);

        var resolvedPath = ResolveReportFilePath(reportsDirectory, ObjectReferencesGlob);
        if (!resolvedPath.Ok) return Result<IReadOnlyList<ObjectReferenceRecord>>.Failure(resolvedPath.Error);

        return _csvReaderService.ReadAll<ObjectReferenceRecord>(resolvedPath.Data)
            .TryRead(out var records, out var error)
            ? Result<IReadOnlyList<ObjectReferenceRecord>>.Success(records)
            : Result<IReadOnlyList<ObjectReferenceRecord>>.Failure(error);
    }

    public Result<IReadOnlyList<IssueRecord>> LoadIssues(string reportsDirectory, string? filterCode = null)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(reportsDirectory);

        var resolvedPath = ResolveReportFilePath(reportsDirectory, IssuesGlob);
        if (!resolvedPath.Ok) return Result<IReadOnlyList<IssueRecord>>.Failure(resolvedPath.Error);

        if (!_csvReaderService.ReadAll<IssueRecord>(resolvedPath.Data)
            .TryRead(out var records, out var error))
            return Result<IReadOnlyList<IssueRecord>>.Failure(error);

        // A null filter returns every issue; a matching code keeps only issues equal to it,
        // ignoring case.
        if (filterCode is null)
            return Result<IReadOnlyList<IssueRecord>>.Success(records);

        var filtered = records.Where(r => string.Equals(r.Code, filterCode, StringComparison.OrdinalIgnoreCase)).ToList();
        return Result<IReadOnlyList<IssueRecord>>.Success(filtered);
    }

    public Result<string> ResolveReportFilePath(string reportsDirectory, string glob)
    {
        if (!_fileSystemService.DirectoryExists(reportsDirectory))
        {
            return Result<string>.Failure("RPT0001", $"CSV directory not found: {reportsDirectory}");
        }

        // Only the top directory is searched; reports in subfolders are never found.
        var matchingFiles = _fileSystemService.GetFiles(reportsDirectory, glob, SearchOption.TopDirectoryOnly);
        var reportFilePath = SelectLatestReportFile(matchingFiles);

        // A missing directory and an empty match are separate failures (RPT0001 and RPT0002), so
        // callers can tell them apart.
        if (reportFilePath is null)
        {
            return Result<string>.Failure("RPT0002", $"{glob} file not found in directory: {reportsDirectory}");
        }

        return Result<string>.Success(reportFilePath);
    }
}
