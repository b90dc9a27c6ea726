using System;
using System.Linq;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Etl;

/// <summary>
/// <para>
/// Inputs for the ETL assessment stage: project root, the
/// Elements and Issues CSVs, and the output directory. Result shape:
/// </para>
/// <code>
/// {
///   "ProjectRoot": "C:/proj/SnowConvert",
///   "ElementsCsvPath": "C:/proj/SnowConvert/Reports/2026-07-15T10-00-00/ETL.Elements…csv",
///   "IssuesCsvPath": "C:/proj/SnowConvert/Reports/2026-07-15T10-00-00/ETL.Issues…csv",
///   "OutputDirectory": "C:/proj/SnowConvert/Reports"
/// }
/// </code>
/// </summary>
public sealed record EtlInputOptions
{
    /// <summary>
    /// Globs are matched against file names in one directory only; subdirectories are not searched.
    /// </summary>
    internal const string ElementsGlob = "ETL.Elements.*.csv";
    internal const string IssuesGlob = "ETL.Issues.*.csv";

    /// <summary>
    /// Project root. Required. Shape:
    /// <c>{ "ProjectRoot": "C:/proj/SnowConvert" }</c>.
    /// </summary>
    public required string ProjectRoot { get; init; }

    /// <summary>
    /// <c>ETL.Elements.*.csv</c> source. Optional: <c>null</c> when no match was found. Shape:
    /// <c>{ "ElementsCsvPath": "&lt;Reports/exec_ts&gt;/ETL.Elements.&lt;ts&gt;.csv" }</c>
    /// or <c>{ "ElementsCsvPath": null }</c>.
    /// </summary>
    public string? ElementsCsvPath { get; init; }

    /// <summary>
    /// <c>ETL.Issues.*.csv</c> source. Optional: <c>null</c> when no match was found.
    /// Shape: <c>{ "IssuesCsvPath": "&lt;Reports/exec_ts&gt;/ETL.Issues.&lt;ts&gt;.csv" }</c>
    /// or <c>{ "IssuesCsvPath": null }</c>.
    /// </summary>
    public string? IssuesCsvPath { get; init; }

    /// <summary>
    /// Output directory for the generate stage artifacts. Shape:
    /// <c>{ "OutputDirectory": "&lt;Reports/exec_ts&gt;" }</c>.
    /// </summary>
    public required string OutputDirectory { get; init; }

    /// <summary>
    /// Builds inputs from a project root, resolving the <c>ETL.Elements</c>/<c>ETL.Issues</c> CSVs
    /// under the project's <c>Reports</c> directory.
    /// See <see cref="ResolveReportsDirectory"/> for the directory rules.
    /// </summary>
    /// <param name="projectRoot">Project root directory.</param>
    /// <param name="fs">File system service.</param>
    /// <returns>
    /// A success <see cref="Result{T}"/> wrapping the built <see cref="EtlInputOptions"/>, or a
    /// failed <see cref="Result{T}"/> when the project root does not exist. Both CSVs are
    /// <see langword="null"/> when no <c>Reports</c> directory can be located.
    /// </returns>
    public static Result<EtlInputOptions> CreateFromProject(string projectRoot, IFileSystemService fs)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(projectRoot);
        ArgumentNullException.ThrowIfNull(fs);

        // Verify the project root points at a real directory before anchoring any resolution off it.
        if (!fs.DirectoryExists(projectRoot))
        {
            return Result<EtlInputOptions>.Failure(
                "ASM0014",
                $"Project root '{projectRoot}' does not exist.");
        }

        // Reports directory. See ResolveReportsDirectory.
        var reportsDir = ResolveReportsDirectory(projectRoot, fs);

        // Both stay null when no Reports directory is found, which still yields a success result.
        string? elementsCsv = null;
        string? issuesCsv = null;
        if (reportsDir is not null)
        {
            elementsCsv = SelectLatestReportFile(reportsDir, ElementsGlob, fs);
            issuesCsv = SelectLatestReportFile(reportsDir, IssuesGlob, fs);
        }

        // The output directory comes from the project root, not from the Reports directory where
        // the CSVs were found.
        var outputDir = ProjectPaths.GetEtlAssessmentDirectory(projectRoot);

        return Result<EtlInputOptions>.Success(new EtlInputOptions
        {
            ProjectRoot = projectRoot,
            ElementsCsvPath = elementsCsv,
            IssuesCsvPath = issuesCsv,
            OutputDirectory = outputDir
        });
    }

    /// <summary>
    /// Picks the Reports directory the ETL inputs should be read from: a directory holding both
    /// reports is preferred, else one holding either.
    /// </summary>
    private static string? ResolveReportsDirectory(string projectRoot, IFileSystemService fs)
    {
        // A second pass accepts a directory with only one report, but only if no candidate
        // anywhere holds both.
        return FindReportsDirectory(projectRoot, fs, requireBoth: true)
            ?? FindReportsDirectory(projectRoot, fs, requireBoth: false);
    }

    private static string? FindReportsDirectory(string projectRoot, IFileSystemService fs, bool requireBoth)
    {
        // Search paths form the outer loop, so an earlier search path wins over a closer base
        // path.
        var basePaths = ProjectPaths.GetCandidateBasePaths(projectRoot, 3).ToArray();

        foreach (var relativeReportsPath in ProjectPaths.SnowConvertReportSearchPaths)
        {
            foreach (var basePath in basePaths)
            {
                var candidate = System.IO.Path.Combine(basePath, relativeReportsPath);
                if (!fs.DirectoryExists(candidate))
                {
                    continue;
                }

                // Each candidate directory is listed twice per glob here and again later when the
                // file is chosen.
                var hasElements = SelectLatestReportFile(candidate, ElementsGlob, fs) is not null;
                var hasIssues = SelectLatestReportFile(candidate, IssuesGlob, fs) is not null;

                // In the lenient pass a directory with only Issues qualifies, and the Elements
                // path will then be null.
                if (requireBoth ? hasElements && hasIssues : hasElements || hasIssues)
                {
                    return candidate;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Lists <c>&lt;directory&gt;/&lt;glob&gt;</c> and picks the alphabetically last match by
    /// file name, skipping <c>.NA</c> files. Null when there's no match.
    /// </summary>
    private static string? SelectLatestReportFile(string directory, string glob, IFileSystemService fs)
    {
        string[] matches;
        try
        {
            // Any exception from the listing, of any type, becomes "no match".
            matches = fs.GetFiles(directory, glob, System.IO.SearchOption.TopDirectoryOnly);
        }
        catch
        {
            // Treat a listing failure as if no match was found.
            return null;
        }

        if (matches.Length == 0)
        {
            return null;
        }

        // Preferred: the lexicographically latest non-".NA" file.
        var nonNa = matches.Where(f => !System.IO.Path.GetFileNameWithoutExtension(f).EndsWith(".NA", StringComparison.Ordinal));

        // Name order is only newest-first when the names carry sortable timestamps.
        return nonNa.OrderByDescending(System.IO.Path.GetFileName, StringComparer.OrdinalIgnoreCase).FirstOrDefault()
            // Only .NA matches exist: fall back to the first listed one.
            ?? matches[0];
    }
}
