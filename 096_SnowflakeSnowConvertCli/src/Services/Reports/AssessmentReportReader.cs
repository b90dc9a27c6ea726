/*
 * Finds the newest readable Assessment JSON report under an output path and turns it into an
 * EwiSummary of four sorted issue lists. GetEwiSummary builds an ordered candidate list: search
 * prefixes in array order, and within each prefix the newest reports first. When a cutoff time is
 * given it drops files the freshness helper rejects, then tries candidates in order and returns
 * the first one that parses. ReadAssessmentReport fills the lists from four named arrays and also
 * routes entries from a flat "issues" array into them by error-code classification.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Reports;

/// <summary>
/// Reader for Assessment.report.json files emitted by assessment workloads (Snowflake, Redshift).
/// </summary>
public class AssessmentReportReader : IAssessmentReportReader
{
    private readonly ILogger<AssessmentReportReader> logger;
    /// <summary>
    /// Matches names such as "Assessment.20260202192334638.json" or "Assessment.json", and only in
    /// the searched directory itself, not in subfolders.
    /// </summary>
    private const string AssessmentReportPattern = "Assessment*.json";
    private const string OtherIssuesProperty = "otherIssues";
    private const string NorvevexDetailsProperty = "functionalDifferenceMessagesDetails";
    private const string PrfDetailsProperty = "performanceReviewsDetails";
    private const string OosDetailsProperty = "unassessedScopeFiles";

    /// <summary>
    /// Order matters: every report under an earlier prefix ranks ahead of any report under a later
    /// one, and the empty prefix stands for the base directory itself.
    /// </summary>
    private static readonly string[] SearchPaths = [
        .. Snowflake.SnowConvert.Jobs.Services.Project.ProjectPaths.SnowConvertReportSearchPaths,
        "reports",
        "Reports",
        "",
    ];

    /// <summary>
    /// Creates the Assessment report reader.
    /// </summary>
    /// <param name="logger">Optional logger; omit when no diagnostics are required.</param>
    public AssessmentReportReader(ILogger<AssessmentReportReader>? logger = null)
    {
        this.logger = logger;
    }

    /// <inheritdoc />
    public Result<EwiSummary> GetEwiSummary(string outputPath, DateTime? notBeforeUtc)
    {
        IReadOnlyList<string> candidates = OrderedAssessmentReportCandidates(outputPath);
        // With no cutoff, every candidate is kept, including reports left over from earlier runs.
        if (notBeforeUtc is { } notBefore)
        {
            int totalCandidates = candidates.Count;
            // The filtered result is copied into a list so its Count can be compared with the
            // original count to log how many files were dropped.
            candidates = [.. Snowflake.SnowConvert.Jobs.Services.Project.ReportFreshness.WrittenSince(candidates, notBefore)];
            if (candidates.Count < totalCandidates)
            {
                logger?.LogDebug("Ignored {Count} Assessment report(s) written before this run ({NotBefore:o})",
                    totalCandidates - candidates.Count, notBefore);
            }
        }

        if (candidates.Count == 0)
        {
            logger?.LogDebug("Assessment report not found in {OutputPath}", outputPath);
            return Result<EwiSummary>.Failure("CVT0015");
        }

        // Only the last failure is kept, and it supplies the logged exception and the "details"
        // value of the failure result.
        Exception? lastError = null;
        foreach (string candidate in candidates)
        {
            try
            {
                logger?.LogDebug("Reading Assessment report at: {ReportPath}", candidate);
                // The first candidate that parses wins, so later ones are never read. A read or
                // JSON error moves on to the next candidate.
                return Result<EwiSummary>.Success(ReadAssessmentReport(candidate));
            }
            catch (Exception exception)
            {
                lastError = exception;
                logger?.LogDebug(exception, "Skipping unreadable Assessment report at {ReportPath}", candidate);
            }
        }

        logger?.LogWarning(lastError, "No readable Assessment report among {Count} candidate(s)", candidates.Count);
        return Result<EwiSummary>.Failure("CVT0016", ("details", lastError?.Message ?? "Unknown error"));
    }

    private IReadOnlyList<string> OrderedAssessmentReportCandidates(string outputPath)
    {
        List<string> ordered = [];
        // Blank base paths are dropped, the rest are made absolute, and only existing directories
        // are kept. Duplicates are removed ignoring case, so the same folder spelled two ways is
        // searched once.
        List<string> problemDirs = [.. Snowflake.SnowConvert.Jobs.Services.Project.ProjectPaths
            .GetCandidateBasePaths(outputPath)
            .Where(basePath => !string.IsNullOrWhiteSpace(basePath))
            .Select(Path.GetFullPath)
            .Where(Directory.Exists)
            .Distinct(StringComparer.OrdinalIgnoreCase)];

        // The outer loop runs over prefixes and the inner one over base directories, so reports
        // from all bases under one prefix form a single group that is ranked together.
        foreach (string relativePrefix in SearchPaths)
        {
            List<string> groupPaths = [];
            foreach (string directory in problemDirs)
            {
                string searchPath = string.IsNullOrEmpty(relativePrefix)
                    ? directory
                    : Path.Combine(directory, relativePrefix);
                if (!Directory.Exists(searchPath))
                {
                    continue;
                }

                AddReportsInDirectory(groupPaths, searchPath);
            }

            // Each group is sorted on its own before being appended, which keeps prefix priority
            // above recency.
            ordered.AddRange(OrderAssessmentCandidates(groupPaths));
        }

        // A file found under two prefixes keeps its first position, the one from the
        // higher-priority prefix.
        return ordered.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
    }

    /// <summary>
    /// The filename timestamp text is compared as a string, newest first, so equal-length digit
    /// stamps order chronologically. Ties, such as two files with no stamp, fall back to the newest
    /// last-write time.
    /// </summary>
    private static IReadOnlyList<string> OrderAssessmentCandidates(List<string> paths) =>
        paths
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .OrderByDescending(ExtractTimestampFromFilename)
            .ThenByDescending(path => Jobs.Services.Project.ReportFreshness.LastWriteTimeUtc(path))
            .ToList();

    /// <summary>
    /// A directory that cannot be listed is logged as a warning and the search goes on with the
    /// remaining directories.
    /// </summary>
    private void AddReportsInDirectory(List<string> candidateFiles, string searchPath)
    {
        try
        {
            candidateFiles.AddRange(Directory.EnumerateFiles(searchPath, AssessmentReportPattern, SearchOption.TopDirectoryOnly));
            return;
        }
        catch (Exception exception)
        {
            logger?.LogWarning(exception, "Failed to search for Assessment report in {Path}", searchPath);
        }
    }

    /// <summary>
    /// Extracts timestamp portion from Assessment report filename.
    /// E.g., "Assessment.20260202192334638.json" -> "20260202192334638"
    /// </summary>
    private static string ExtractTimestampFromFilename(string filePath)
    {
        // Takes the text after the first dot of the name without its extension. "Assessment.json"
        // gives "Assessment" (no dot left), and "Assessment.a.b.json" gives "a.b".
        string fileName = Path.GetFileNameWithoutExtension(filePath);
        int dotIndex = fileName.IndexOf('.');
        return dotIndex >= 0 && dotIndex < fileName.Length - 1 ? fileName.Substring(dotIndex + 1) : fileName;
    }

    /// <summary>
    /// Reads the Assessment report and parses EWI and NORVEVEX entries.
    /// Assessment report structure:
    /// - otherIssues: Array of EWI entries
    /// - functionalDifferenceMessagesDetails: Array of NORVEVEX entries
    /// - performanceReviewsDetails: Array of PRF entries
    /// - unassessedScopeFiles: Array of out-of-scope entries
    /// Each entry has: ErrorCode, Description, Instances, Level, uri
    /// </summary>
    private static EwiSummary ReadAssessmentReport(string reportPath)
    {
        string reportContent = File.ReadAllText(reportPath);
        // Exceptions from reading or parsing are not caught here. They reach GetEwiSummary, which
        // then tries the next candidate.
        JObject jsonObject = JObject.Parse(reportContent);

        // Primary report shape: explicit issue-class collections.
        List<EwiSummaryEntry> ewis = ParseEntries(jsonObject[OtherIssuesProperty]).ToList();
        // A missing or non-array property yields an empty list, so a report may hold any subset of
        // the four sections.
        List<EwiSummaryEntry> fdms = [.. ParseEntries(jsonObject[NorvevexDetailsProperty])];
        List<EwiSummaryEntry> prfs = [.. ParseEntries(jsonObject[PrfDetailsProperty])];
        List<EwiSummaryEntry> ooss = [.. ParseEntries(jsonObject[OosDetailsProperty])];

        // Compatibility shape: some workloads emit a flat codeJobMessageDetails array
        // in "issues" where each entry carries its own errorCode.
        foreach (EwiSummaryEntry entry in ParseLegacyIssuesProperty(jsonObject["issues"]))
        {
            // Flat entries are appended after the sectioned ones and sorted together with them
            // below.
            AppendClassifiedIssue(entry, ewis, fdms, prfs, ooss);
        }

        // EWI and PRF lists sort by Severity descending, then Instances descending, then ErrorCode
        // ascending. For example, two equal-severity entries with 39 and 5 instances list the 39
        // first. The other two lists ignore severity.
        return new EwiSummary
        {
            Ewis = [.. ewis.OrderByDescending(e => e.Severity).ThenByDescending(e => e.Instances).ThenBy(e => e.ErrorCode)],
            Fdms = [.. fdms.OrderByDescending(e => e.Instances).ThenBy(e => e.ErrorCode)],
            Prfs = [.. prfs.OrderByDescending(e => e.Severity).ThenByDescending(e => e.Instances).ThenBy(e => e.ErrorCode)],
            Ooss = [.. ooss.OrderByDescending(e => e.Instances).ThenBy(e => e.ErrorCode)]
        };
    }

    private static IEnumerable<EwiSummaryEntry> ParseLegacyIssuesProperty(JToken? token)
    {
        if (token is not JArray issuesArray)
        {
            yield break;
        }

        foreach (JToken issue in issuesArray)
        {
            // An issue stored as a JSON string is parsed a second time; an object is mapped
            // directly. Entries that end up null or without an ErrorCode are dropped.
            EwiSummaryEntry? entry = issue.Type == JTokenType.String
                ? JsonConvert.DeserializeObject<EwiSummaryEntry>(issue.Value<string>() ?? string.Empty)
                : issue.ToObject<EwiSummaryEntry>();
            if (entry is not null && !string.IsNullOrEmpty(entry.ErrorCode))
            {
                yield return entry;
            }
        }
    }

    private static void AppendClassifiedIssue(
        EwiSummaryEntry e,
        List<EwiSummaryEntry> ewis,
        List<EwiSummaryEntry> fdms,
        List<EwiSummaryEntry> prfs,
        List<EwiSummaryEntry> ooss)
    {
      // Any kind other than the three listed, including unrecognized codes, is counted as an EWI.
      switch (Snowflake.SnowConvert.Cli.Infrastructure.Issues.IssueCodeClassification.Classify(e.ErrorCode))
        {
            case Snowflake.SnowConvert.Cli.Infrastructure.Issues.IssueCodeKind.FunctionalDifference:
                fdms.Add(e);
                break;
            case Snowflake.SnowConvert.Cli.Infrastructure.Issues.IssueCodeKind.PerformanceRemark:
                prfs.Add(e);
                break;
            case Snowflake.SnowConvert.Cli.Infrastructure.Issues.IssueCodeKind.OutOfScope:
                ooss.Add(e);
                break;
            default:
                ewis.Add(e);
                break;
        }
    }

    /// <summary>
    /// Parses an entry array in a Assessment report section.
    /// Each entry has ErrorCode, Description, Instances, Level, and uri fields.
    /// Example: "otherIssues": [{"ErrorCode": "SMA1003", "Description": "...", "Instances": 39, "Level": "Low", "uri": "..."}]
    /// </summary>
    private static IEnumerable<EwiSummaryEntry> ParseEntries(JToken? token)
    {
        if (token is not JArray entriesArray)
        {
            yield break;
        }

        foreach (JToken entry in entriesArray)
        {
            // A non-object element makes ToObject throw, which fails the whole report and moves
            // GetEwiSummary on to the next candidate.
            EwiSummaryEntry? parsedEntry = entry.ToObject<EwiSummaryEntry>();
            if (parsedEntry is not null && !string.IsNullOrEmpty(parsedEntry.ErrorCode))
            {
                yield return parsedEntry;
            }
        }
    }
}
