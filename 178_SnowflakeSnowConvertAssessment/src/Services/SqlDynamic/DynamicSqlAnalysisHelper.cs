/*
 * Builds a dynamic SQL analysis result from one of two inputs: a code unit registry for a project
 * directory, or Issues and TopLevelCodeUnits CSV reports plus a source directory. Both paths keep
 * only issues whose codes are in the dynamic SQL code set and group them by code unit. They number
 * each occurrence with one running id shared across the whole run and attach a line-numbered
 * source excerpt read through the file system service. BuildAnalysisResult then adds metadata and
 * an EWI catalog, and ComputeStats tallies a finished result's occurrences by status and by
 * category.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Core.Utils;
using Snowflake.SnowConvert.Assessment.Models.SqlDynamic;
using Snowflake.SnowConvert.Assessment.Services.ConversionIssues;
using Snowflake.SnowConvert.Assessment.Services.EffortEstimate;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions.Models.Reports;
using Snowflake.SnowConvert.Databases.Core.Identifiers;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Readers;
using Snowflake.SnowConvert.Results;
using IssueRecord = Snowflake.SnowConvert.Databases.Abstractions.Models.Reports.IssueRecord;

namespace Snowflake.SnowConvert.Assessment.Services.SqlDynamic;

internal sealed class DynamicSqlAnalysisHelper
{
    /// <summary>
    /// Looked up in the issue catalog before any per-code entry; only the success of that lookup is
    /// checked, and its data is not used.
    /// </summary>
    internal const string SqlDynamicEwiCode = "SSC-EWI-0030";

    /// <summary>
    /// Case-insensitive set whose stored spellings become the canonical codes returned by
    /// TryCanonicalIssueCode; codes differing only by case collapse to one entry.
    /// </summary>
    private static readonly HashSet<string> SqlDynamicIssueCodeSet = new(
        DynamicSqlFindings.Codes, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Static initializers run in textual order, so this must stay below the set it reads through
    /// SqlDynamicIssueCodes, or the set would still be null here. The ordinal sort keeps the text
    /// stable for metadata and the guard exception message.
    /// </summary>
    internal static readonly string SqlDynamicFilterCode = string.Join(
        ", ",
        SqlDynamicIssueCodes.Order(StringComparer.Ordinal));

    internal static IReadOnlySet<string> SqlDynamicIssueCodes => SqlDynamicIssueCodeSet;

    private readonly ICodeUnitRegistryProvider _registryProvider;
    private readonly IReportsReader _reportsReader;
    private readonly IFileSystemService _fileSystem;
    private readonly ILogger _logger;
    /// <summary>
    /// Optional; when null, BuildEwiCatalog returns an empty catalog instead of failing.
    /// </summary>
    private readonly IIssueCatalog? _issueCatalog;

    public DynamicSqlAnalysisHelper(
        ICodeUnitRegistryProvider registryProvider,
        IReportsReader reportsReader,
        IFileSystemService fileSystem,
        ILogger logger,
        IIssueCatalog? issueCatalog = null)
    {
        _registryProvider = registryProvider;
        _reportsReader = reportsReader;
        _fileSystem = fileSystem;
        _logger = logger;
        _issueCatalog = issueCatalog;
    }

    /// <summary>
    /// The shared globalId starts at 0 and is passed by ref, so occurrence ids run 1, 2, 3… across
    /// every code unit in the result, not per unit.
    /// </summary>
    public Result<DynamicSqlAnalysisResult> GenerateFromRegistry(string projectDirectory)
    {
        var registryResult = _registryProvider.FindAll(projectDirectory);
        if (!registryResult.Ok)
        {
            _logger.LogError("Failed to load registry from {Directory}: {Error}", projectDirectory, registryResult.Error?.Message);
            return Result<DynamicSqlAnalysisResult>.Failure(registryResult.Error);
        }

        var allEntries = registryResult.Data!;
        var filteredEntries = FilterRegistryEntries(allEntries).ToList();
        _logger.LogInformation("Found {Total} registry entries, {Filtered} with dynamic SQL issues",
            allEntries.Count, filteredEntries.Count);

        var codeUnits = new Dictionary<string, DynamicSqlCodeUnit>(StringComparer.OrdinalIgnoreCase);
        var globalId = 0;

        foreach (var entry in filteredEntries)
        {
            var codeUnit = BuildCodeUnitFromRegistryEntry(entry, projectDirectory, ref globalId);

            // Two registry entries can resolve to the same qualified name; the later one is
            // renamed rather than allowed to overwrite the first, so its occurrences are not lost.
            if (codeUnits.ContainsKey(codeUnit.CodeUnitId))
            {
                var uniqueId = AllocateUniqueCodeUnitId(codeUnits, codeUnit.CodeUnitId, entry.Id);
                _logger.LogWarning(
                    "Code unit id {CodeUnitId} is shared by more than one registry entry; using {UniqueId}",
                    codeUnit.CodeUnitId,
                    uniqueId);
                codeUnit = codeUnit with { CodeUnitId = uniqueId };
            }

            codeUnits[codeUnit.CodeUnitId] = codeUnit;
        }

        return BuildAnalysisResult(codeUnits, new DynamicSqlAnalysisFiles { RegistryDir = projectDirectory });
    }

    /// <summary>
    /// Tries baseId#entryId first, then appends a counter: for base "X" and entry "7", "X#7" is
    /// used unless taken, then "X#7#1", "X#7#2", and so on. Collisions are tested with the
    /// dictionary's own comparer, which is case-insensitive in GenerateFromRegistry.
    /// </summary>
    internal static string AllocateUniqueCodeUnitId(
        IReadOnlyDictionary<string, DynamicSqlCodeUnit> codeUnits,
        string baseId,
        string entryId)
    {
        var candidate = baseId + "#" + entryId;
        var suffix = 0;

        while (codeUnits.ContainsKey(candidate))
        {
            suffix++;
            candidate = $"{baseId}#{entryId}#{suffix}";
        }

        return candidate;
    }

    /// <summary>
    /// Lazily yields only in-scope, non-missing procedures with at least one positive dynamic SQL
    /// count. The object type is taken from Target when present, else Source. A null InScope is
    /// excluded, while a null IsMissing is kept.
    /// </summary>
    internal static IEnumerable<CodeUnit> FilterRegistryEntries(IReadOnlyList<CodeUnit> entries)
    {
        foreach (var entry in entries)
        {
            if (entry.Target is null && entry.Source is null)
                continue;

            var objectType = entry.Target is not null ? entry.Target.ObjectType : entry.Source?.ObjectType;

            if (objectType != ObjectType.Procedure)
                continue;
            if (entry.InScope != true)
                continue;
            if (entry.IsMissing == true)
                continue;
            if (CountDynamicSqlIssues(entry) <= 0)
                continue;

            yield return entry;
        }
    }

    /// <summary>
    /// The guard throws rather than returning a unit with no occurrences; FilterRegistryEntries
    /// applies the same count test, so it is only reached by callers that skip the filter.
    /// </summary>
    internal DynamicSqlCodeUnit BuildCodeUnitFromRegistryEntry(
        CodeUnit entry,
        string registryDir,
        ref int globalId)
    {
        var codeUnitId = ResolveCodeUnitId(entry);

        var totalDynamicSqlIssues = CountDynamicSqlIssues(entry);
        if (totalDynamicSqlIssues <= 0)
            throw new InvalidOperationException(
                $"Registry entry '{entry.Id}' reached dynamic SQL build without any of {SqlDynamicFilterCode}.");

        var occurrences = new List<DynamicSqlOccurrence>();

        foreach (var issue in entry.Issues ?? new List<Issue>())
        {
            if (!TryCanonicalIssueCode(issue.Code, out var canonicalCode))
                continue;

            // An issue with Count 3 yields three occurrences with consecutive ids; a count of zero
            // or less yields none. Line stays 0 because only a count is used here.
            for (int i = 0; i < issue.Count; i++)
            {
                globalId++;
                occurrences.Add(new DynamicSqlOccurrence
                {
                    Id = globalId,
                    Line = 0,
                    IssueCode = canonicalCode
                });
            }
        }

        var (procedure, linesOfCode, fileName) = ExtractRegistrySourceInfo(entry, registryDir);
        // The display name prefers Source, while the id and object type prefer Target.
        var procedureName = entry.Source?.Name ?? entry.Target?.Name ?? string.Empty;

        return new DynamicSqlCodeUnit
        {
            CodeUnitId = codeUnitId,
            ProcedureName = procedureName,
            FileName = fileName,
            CodeUnitStartLine = 0,
            LinesOfCode = linesOfCode,
            Procedure = procedure,
            Occurrences = occurrences
        };
    }

    /// <summary>
    /// Matches case-insensitively and returns the set's stored spelling. A null or unknown code
    /// returns false with an empty string.
    /// </summary>
    internal static bool TryCanonicalIssueCode(string? code, out string canonical)
    {
        if (code != null && SqlDynamicIssueCodeSet.TryGetValue(code, out var found))
        {
            canonical = found;
            return true;
        }

        canonical = string.Empty;
        return false;
    }

    /// <summary>
    /// Sums only positive counts of listed codes: issues A×2, B×0 and an unlisted code ×5 give 2. A
    /// null Issues list gives 0.
    /// </summary>
    private static int CountDynamicSqlIssues(CodeUnit entry) =>
        entry.Issues?
            .Where(i => i.Code != null && SqlDynamicIssueCodes.Contains(i.Code) && i.Count > 0)
            .Sum(i => i.Count) ?? 0;

    /// <summary>
    /// Target parts are tried first, then Source parts. The joined name is normalized, but the raw
    /// join is kept if normalization comes back empty. With no usable parts at all, it falls back
    /// to the entry Id, or to an empty string.
    /// </summary>
    internal static string ResolveCodeUnitId(CodeUnit entry)
    {
        string? candidate = JoinIdentityParts(entry.Target?.Database, entry.Target?.Schema, entry.Target?.Name);

        if (string.IsNullOrEmpty(candidate))
            candidate = JoinIdentityParts(entry.Source?.Database, entry.Source?.Schema, entry.Source?.Name);

        if (!string.IsNullOrEmpty(candidate))
        {
            var normalized = SqlServerIdentifiers.NormalizeQualifiedName(candidate);
            return !string.IsNullOrEmpty(normalized) ? normalized : candidate;
        }

        return entry.Id ?? string.Empty;
    }

    /// <summary>
    /// Blank or not-applicable parts are dropped before joining, so a missing schema yields a
    /// two-part name instead of an empty segment between dots.
    /// </summary>
    private static string JoinIdentityParts(params string?[] parts) =>
        string.Join(".",
            parts.Select(NormalizeIdentityPart).Where(part => part.Length > 0));

    /// <summary>
    /// Whitespace becomes empty. Otherwise the part is unwrapped or trimmed, then unquoted, and a
    /// not-applicable marker is reduced to empty so JoinIdentityParts skips it.
    /// </summary>
    private static string NormalizeIdentityPart(string? part)
    {
        if (string.IsNullOrWhiteSpace(part))
            return string.Empty;

        var inner = RedshiftIdentifiers.UnquoteIdentifierPart(
            BindableDatabaseToken.UnwrapOrTrim(part));

        return BindableDatabaseToken.IsNotApplicableSegment(inner) ? string.Empty : inner;
    }

    /// <summary>
    /// The source path is resolved against the registry directory. With no path, every field is
    /// empty. With a missing file, the relative path is still reported as the file name, but with
    /// no text and 0 lines. Otherwise the whole file is read, so linesOfCode is the file's full
    /// line count.
    /// </summary>
    private (string procedure, int linesOfCode, string fileName) ExtractRegistrySourceInfo(CodeUnit entry, string registryDir)
    {
        var sourcePath = entry.Files?.Source?.Path;
        if (string.IsNullOrWhiteSpace(sourcePath))
            return (string.Empty, 0, string.Empty);

        var absolutePath = Path.Combine(registryDir, sourcePath);
        if (!_fileSystem.FileExists(absolutePath))
        {
            _logger.LogWarning("Source file not found: {SourcePath}", absolutePath);
            return (string.Empty, 0, sourcePath);
        }

        var (procedure, linesOfCode) = ReadAndFormatSource(absolutePath);
        return (procedure, linesOfCode, sourcePath);
    }

    /// <summary>
    /// Both CSV reports must load or the whole call fails. Issues are kept only if their code is in
    /// the dynamic SQL set, and issues with a blank CodeUnitId are dropped.
    /// </summary>
    public Result<DynamicSqlAnalysisResult> GenerateFromCsv(string? csvDirectory, string? sourceDirectory)
    {
        var issuesResult = _reportsReader.LoadIssues(csvDirectory!);
        if (!issuesResult.Ok || issuesResult.Data is null)
        {
            _logger.LogError("Failed to load issues from {CsvDir}: {Error}", csvDirectory, issuesResult.Error?.Message);
            return Result<DynamicSqlAnalysisResult>.Failure(issuesResult.Error);
        }

        var codeUnitsResult = _reportsReader.LoadCodeUnits(csvDirectory!);
        if (!codeUnitsResult.Ok || codeUnitsResult.Data is null)
        {
            _logger.LogError("Failed to load code units from {CsvDir}: {Error}", csvDirectory, codeUnitsResult.Error?.Message);
            return Result<DynamicSqlAnalysisResult>.Failure(codeUnitsResult.Error);
        }

        var issues = issuesResult.Data.Where(i => SqlDynamicIssueCodes.Contains(i.Code)).ToList();
        var topLevelCodeUnits = codeUnitsResult.Data;
        _logger.LogInformation("Loaded {Issues} issues and {CodeUnits} code units from CSV", issues.Count, topLevelCodeUnits.Count);

        var codeUnitLookup = new Dictionary<string, TopLevelCodeUnitRecord>(StringComparer.OrdinalIgnoreCase);
        // Duplicate code unit ids, compared case-insensitively, keep the last record read.
        foreach (var cu in topLevelCodeUnits)
        {
            codeUnitLookup[cu.CodeUnitId] = cu;
        }

        var issuesByCodeUnit = issues
            .Where(i => !string.IsNullOrWhiteSpace(i.CodeUnitId))
            .GroupBy(i => i.CodeUnitId, StringComparer.OrdinalIgnoreCase);

        var codeUnits = new Dictionary<string, DynamicSqlCodeUnit>(StringComparer.OrdinalIgnoreCase);
        var globalId = 0;

        // Group keys use the same case-insensitive comparer as this dictionary, so each key is
        // distinct and no unit overwrites another.
        foreach (var group in issuesByCodeUnit)
        {
            var codeUnit = BuildCodeUnitFromCsvGroup(group, codeUnitLookup, sourceDirectory!, ref globalId);
            codeUnits[codeUnit.CodeUnitId] = codeUnit;
        }

        // Failure to resolve a report path only logs a warning and records null; the analysis
        // still succeeds.
        var issuesCsvPathResult = _reportsReader.ResolveReportFilePath(csvDirectory!, "Issues.*.csv");
        var issuesCsvPath = issuesCsvPathResult.Ok ? issuesCsvPathResult.Data : null;
        if (!issuesCsvPathResult.Ok)
        {
            _logger.LogWarning("Failed to resolve Issues CSV file path: {Error}", issuesCsvPathResult.Error?.Message);
        }

        var topLevelCsvPathResult = _reportsReader.ResolveReportFilePath(csvDirectory!, "TopLevelCodeUnits.*.csv");
        var topLevelCsvPath = topLevelCsvPathResult.Ok ? topLevelCsvPathResult.Data : null;
        if (!topLevelCsvPathResult.Ok)
        {
            _logger.LogWarning("Failed to resolve TopLevelCodeUnits CSV file path: {Error}", topLevelCsvPathResult.Error?.Message);
        }

        var files = new DynamicSqlAnalysisFiles
        {
            IssuesCsv = issuesCsvPath,
            TopLevelCodeUnitsCsv = topLevelCsvPath,
            SourceDir = sourceDirectory!
        };

        return BuildAnalysisResult(codeUnits, files);
    }

    internal DynamicSqlCodeUnit BuildCodeUnitFromCsvGroup(
        IGrouping<string, IssueRecord> group,
        Dictionary<string, TopLevelCodeUnitRecord> codeUnitLookup,
        string sourceDirectory,
        ref int globalId)
    {
        var codeUnitId = group.Key;
        codeUnitLookup.TryGetValue(codeUnitId, out var topLevelInfo);

        var occurrences = new List<DynamicSqlOccurrence>();
        foreach (var issue in group)
        {
            globalId++;
            int.TryParse(issue.Line, out var lineNumber);
            TryCanonicalIssueCode(issue.Code, out var canonicalCode);

            occurrences.Add(new DynamicSqlOccurrence
            {
                Id = globalId,
                Line = lineNumber,
                IssueCode = canonicalCode
            });
        }

        var (procedure, sourceLinesOfCode) = ExtractCsvSourceInfo(
            topLevelInfo?.FileName ?? string.Empty,
            sourceDirectory,
            topLevelInfo?.LineNumber ?? 0,
            topLevelInfo?.LinesOfCode ?? 0);

        var csvLinesOfCode = topLevelInfo?.LinesOfCode ?? 0;
        var linesOfCode = csvLinesOfCode == 0 ? sourceLinesOfCode : csvLinesOfCode;

        return new DynamicSqlCodeUnit
        {
            CodeUnitId = codeUnitId,
            ProcedureName = topLevelInfo?.CodeUnitName ?? string.Empty,
            FileName = topLevelInfo?.FileName ?? string.Empty,
            CodeUnitStartLine = topLevelInfo?.LineNumber ?? 0,
            LinesOfCode = linesOfCode,
            Procedure = procedure,
            Occurrences = occurrences
        };
    }

    /// <summary>
    /// A blank file name or source directory, or a file that does not exist, gives empty text and 0
    /// lines; only the missing file is logged.
    /// </summary>
    private (string procedure, int linesOfCode) ExtractCsvSourceInfo(
        string fileName,
        string sourceDirectory,
        int startLine,
        int linesOfCode)
    {
        if (string.IsNullOrWhiteSpace(fileName) || string.IsNullOrWhiteSpace(sourceDirectory))
            return (string.Empty, 0);

        var filePath = Path.Combine(sourceDirectory, fileName);

        if (!_fileSystem.FileExists(filePath))
        {
            _logger.LogWarning("Source file not found: {SourcePath}", filePath);
            return (string.Empty, 0);
        }

        var (procedure, sourceLinesOfCode) = ReadAndFormatSource(filePath, startLine, linesOfCode);
        return (procedure, sourceLinesOfCode);
    }

    /// <summary>
    /// Total counts occurrences. Category totals can exceed it, because one occurrence can carry
    /// several categories.
    /// </summary>
    public DynamicSqlAnalysisStats ComputeStats(DynamicSqlAnalysisResult result)
    {
        var allOccurrences = result.CodeUnits.Values
            .SelectMany(cu => cu.Occurrences)
            .ToList();

        return new DynamicSqlAnalysisStats
        {
            Total = allOccurrences.Count,
            StatusCounts = CountByStatus(allOccurrences),
            CategoryCounts = CountByCategory(allOccurrences)
        };
    }

    /// <summary>
    /// Keys compare case-insensitively, so "Open" and "open" share one count under whichever
    /// spelling came first.
    /// </summary>
    internal static Dictionary<string, int> CountByStatus(IEnumerable<DynamicSqlOccurrence> occurrences)
    {
        var counts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        foreach (var occ in occurrences)
        {
            var status = occ.Status;
            if (!counts.TryGetValue(status, out var current))
                current = 0;
            counts[status] = current + 1;
        }
        return counts;
    }

    /// <summary>
    /// Each category of each occurrence adds one, including a repeat within the same occurrence;
    /// blank categories are skipped.
    /// </summary>
    internal static Dictionary<string, int> CountByCategory(IEnumerable<DynamicSqlOccurrence> occurrences)
    {
        var counts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        foreach (var occ in occurrences)
        {
            foreach (var category in occ.Category)
            {
                if (string.IsNullOrWhiteSpace(category))
                    continue;
                if (!counts.TryGetValue(category, out var current))
                    current = 0;
                counts[category] = current + 1;
            }
        }
        return counts;
    }

    /// <summary>
    /// The catalog is built first, so a catalog lookup failure fails the whole result before any
    /// metadata is assembled. GeneratedAt is stamped in UTC.
    /// </summary>
    internal Result<DynamicSqlAnalysisResult> BuildAnalysisResult(
        Dictionary<string, DynamicSqlCodeUnit> codeUnits,
        DynamicSqlAnalysisFiles files)
    {
        var catalogResult = BuildEwiCatalog(codeUnits);
        if (!catalogResult.Ok)
        {
            return Result<DynamicSqlAnalysisResult>.Failure(catalogResult.Error);
        }

        var totalOccurrences = codeUnits.Values.Sum(cu => cu.Occurrences.Count);

        var result = new DynamicSqlAnalysisResult
        {
            Metadata = new DynamicSqlAnalysisMetadata
            {
                GeneratedAt = DateTime.UtcNow,
                TotalOccurrences = totalOccurrences,
                TotalCodeUnits = codeUnits.Count,
                FilterCode = SqlDynamicFilterCode,
                Files = files,
                EwiCatalog = catalogResult.Data!
            },
            CodeUnits = codeUnits
        };

        return Result<DynamicSqlAnalysisResult>.Success(result);
    }

    /// <summary>
    /// Any failed lookup, including the first SqlDynamicEwiCode check, aborts the whole catalog.
    /// Missing fields fall back: the title to the code itself, the severity to "Unknown" and the
    /// description to an empty string.
    /// </summary>
    internal Result<IReadOnlyDictionary<string, DynamicSqlEwiCatalogEntry>> BuildEwiCatalog(
        IReadOnlyDictionary<string, DynamicSqlCodeUnit> codeUnits)
    {
        var catalog = new Dictionary<string, DynamicSqlEwiCatalogEntry>(StringComparer.Ordinal);
        if (_issueCatalog is null)
        {
            return Result<IReadOnlyDictionary<string, DynamicSqlEwiCatalogEntry>>.Success(catalog);
        }

        var sqlDynamicCatalogResult = _issueCatalog.Find(SqlDynamicEwiCode);
        if (!sqlDynamicCatalogResult.Ok)
        {
            return Result<IReadOnlyDictionary<string, DynamicSqlEwiCatalogEntry>>.Failure(
                sqlDynamicCatalogResult.Error);
        }

        // Codes are deduplicated case-insensitively and sorted ordinally, so each one is looked up
        // once in a stable order.
        var issueCodes = codeUnits.Values
            .SelectMany(unit => unit.Occurrences)
            .Select(occurrence => occurrence.IssueCode)
            .Where(code => !string.IsNullOrWhiteSpace(code))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .Order(StringComparer.Ordinal)
            .ToList();

        var issueCatalog = new Dictionary<string, DynamicSqlEwiCatalogEntry>(StringComparer.Ordinal);
        foreach (var issueCode in issueCodes)
        {
            var entryResult = _issueCatalog.Find(issueCode);

            if (!entryResult.Ok)
            {
                return Result<IReadOnlyDictionary<string, DynamicSqlEwiCatalogEntry>>.Failure(entryResult.Error);
            }

            var entry = entryResult.Data!;
            issueCatalog[issueCode] = new DynamicSqlEwiCatalogEntry
            {
                Title = string.IsNullOrWhiteSpace(entry?.FriendlyName) ? issueCode : entry.FriendlyName!,
                Severity = string.IsNullOrWhiteSpace(entry?.Severity) ? "Unknown" : entry.Severity!,
                Description = entry?.DescriptionTemplate ?? string.Empty
            };
        }

        return Result<IReadOnlyDictionary<string, DynamicSqlEwiCatalogEntry>>.Success(issueCatalog);
    }

    internal (string procedure, int linesOfCode) ReadAndFormatSource(string filePath, int startLine = 0, int lineCount = 0)
    {
        var lines = _fileSystem.ReadAllLines(filePath);
        var contentLines = new List<string>();
        var sourceLinesOfCode = 0;

        for (var i = 0; i < lines.Length; i++)
        {
            var lineNumber = i + 1;

            if (startLine > 0 && lineNumber < startLine)
                continue;

            if (lineCount > 0 && sourceLinesOfCode >= lineCount)
                break;

            var trimmedLine = lines[i].TrimEnd();
            if (trimmedLine.Length > 0)
                contentLines.Add($"{lineNumber,3}: {trimmedLine}");

            if (startLine > 0)
                sourceLinesOfCode++;
        }

        var procedure = string.Join(Environment.NewLine, contentLines);
        var linesOfCode = startLine > 0 ? sourceLinesOfCode : lines.Length;
        return (procedure, linesOfCode);
    }

    /// <summary>
    /// Entries are trimmed, and empty or whitespace-only ones are removed: "a| |b" gives ["a",
    /// "b"]. Null or blank input gives an empty array.
    /// </summary>
    internal static IReadOnlyList<string> ParseCategories(string pipeSeparated)
    {
        if (string.IsNullOrWhiteSpace(pipeSeparated))
            return Array.Empty<string>();

        return pipeSeparated.Split('|', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();
    }
}
