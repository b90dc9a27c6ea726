/*
 * Selects SSIS package code units and maps ETL CSV file names onto their package paths.
 * ResolveCurPath tries four matches in order: an exact case-insensitive match, a match after
 * stripping a leading source/_etl folder, a match of "source/" plus the CSV path, and a file-name
 * match allowed only when one side has no directory. In the middle two steps, more than one
 * candidate yields no match and the next step is tried. In the file-name step, ambiguity ends the
 * search with null. The three-argument overload also requires the result to appear in the
 * inventory list.
 */
namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Snowflake.SnowConvert.CodeUnitRegistry;

internal static class SsisCurInventory
{
    public static IReadOnlyList<CodeUnit> SsisPackages(IEnumerable<CodeUnit> units)
    {
        ArgumentNullException.ThrowIfNull(units);

        return units
            .Where(IsSsisPackage)
            .ToList();
    }

    public static bool IsSsisPackage(CodeUnit unit)
    {
        // The flags are nullable: an unset IsMissing or InScope counts as present and in scope.
        return IsKnownSsisPackage(unit) && unit.IsMissing is not true && unit.InScope is not false;
    }

    /// <summary>
    /// Unlike SsisPackages, this ignores IsMissing and InScope, so missing or out-of-scope packages
    /// still contribute paths. Paths differing only in case collapse to the first one seen.
    /// </summary>
    public static IReadOnlyList<string> KnownPackagePaths(IEnumerable<CodeUnit> units)
    {
        ArgumentNullException.ThrowIfNull(units);

        return units
            .Where(IsKnownSsisPackage)
            .Select(PackagePath)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    private static bool IsKnownSsisPackage(CodeUnit unit)
    {
        return unit.Kind == CodeUnitKind.Etl &&
            unit.Source?.Platform == SourcePlatform.Ssis &&
            !string.IsNullOrWhiteSpace(PackagePath(unit));
    }

    public static string PackagePath(CodeUnit unit)
    {
        // Falls back from a blank Files.Source.Path to Source.Name, then Id, then an empty string,
        // which IsKnownSsisPackage then rejects.
        return string.IsNullOrWhiteSpace(unit.Files?.Source?.Path)
            ? unit.Source?.Name ?? unit.Id ?? string.Empty
            : unit.Files.Source.Path;
    }

    public static string? ResolveCurPath(
        string csvFileName,
        IReadOnlyList<string> inventoryPaths,
        IReadOnlyList<string> knownPaths)
    {
        var curPath = ResolveCurPath(csvFileName, knownPaths);
        // The path is resolved against all known packages first, then discarded unless the
        // inventory also lists it.
        if (curPath is null || !inventoryPaths.Contains(curPath, StringComparer.OrdinalIgnoreCase))
        {
            return null;
        }

        return curPath;
    }

    public static string? ResolveCurPath(string csvFileName, IReadOnlyList<string> curPaths)
    {
        // Blank input or an empty candidate list yields null before any matching.
        if (string.IsNullOrWhiteSpace(csvFileName) || curPaths.Count == 0)
        {
            return null;
        }

        // Exact match — fast path
        foreach (var curPath in curPaths)
        {
            if (string.Equals(curPath, csvFileName, StringComparison.OrdinalIgnoreCase))
            {
                return curPath;
            }
        }

        var sourceRelativeCurPath = ResolveBySourceRelativePath(csvFileName, curPaths);
        if (sourceRelativeCurPath is not null)
        {
            return sourceRelativeCurPath;
        }

        var sourceFolderCurPath = ResolveBySourceFolderPath(csvFileName, curPaths);
        if (sourceFolderCurPath is not null)
        {
            return sourceFolderCurPath;
        }

        // Filename + directory heuristic; survives prefix and assessment.source_path mismatches.
        string? fileNameMatch = null;
        // Backslashes become slashes first, so "a\b\Load.dtsx" yields "Load.dtsx" regardless of
        // the host's separator.
        var fileName = Path.GetFileName(csvFileName.Replace('\\', '/'));

        foreach (var curPath in curPaths)
        {
            if (!string.Equals(Path.GetFileName(curPath.Replace('\\', '/')), fileName, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            // Two paths that both name a directory must not be matched on their file name alone.
            if (!MayMatchByFileName(csvFileName, curPath))
            {
                continue;
            }

            // If multiple files share the same name, avoid guessing.
            if (fileNameMatch is not null)
            {
                return null;
            }

            fileNameMatch = curPath;
        }

        return fileNameMatch;
    }

    private static string? ResolveBySourceFolderPath(string csvFileName, IReadOnlyList<string> curPaths)
    {
        var normalizedCsvPath = NormalizePath(csvFileName);
        // Only CSV paths with a directory are tried here. For example, "Sales/Load.dtsx" is
        // compared against "source/Sales/Load.dtsx", and a candidate "./source/Sales/Load.dtsx"
        // matches after normalization.
        if (!normalizedCsvPath.Contains('/'))
        {
            return null;
        }

        var curVirtualPath = "source/" + normalizedCsvPath;
        string? match = null;

        foreach (var curPath in curPaths)
        {
            if (!string.Equals(NormalizePath(curPath), curVirtualPath, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            if (match is not null)
            {
                return null;
            }

            match = curPath;
        }

        return match;
    }

    /// <summary>
    /// The file-name fallback applies only when at least one of the two paths carries no
    /// directory; two paths that both name a location are never matched by file name alone.
    /// </summary>
    public static bool MayMatchByFileName(string csvFileName, string curPath)
    {
        return IsBareFileName(csvFileName) || IsBareFileName(curPath);
    }

    /// <summary>
    /// After normalization, "./Load.dtsx" and "/Load.dtsx" both count as bare.
    /// </summary>
    public static bool IsBareFileName(string path) => !NormalizePath(path).Contains('/');

    public static string SourceRelativePath(string path)
    {
        var displayPath = NormalizePath(path);
        // For example "./source/_etl/Sales/Load.dtsx", or the arranged "source/_etl_Processed_InfPc/Sales/Load.dtsx"
        // the reports name relative to, becomes "Sales/Load.dtsx"; paths without the prefix are returned
        // normalized but otherwise unchanged.
        var slash = displayPath.IndexOf('/', Math.Min("source/_etl".Length, displayPath.Length));
        if (!displayPath.StartsWith("source/_etl", StringComparison.OrdinalIgnoreCase) || slash < 0)
        {
            return displayPath;
        }

        return displayPath[(slash + 1)..];
    }

    private static string? ResolveBySourceRelativePath(string csvFileName, IReadOnlyList<string> curPaths)
    {
        var csvRelativePath = SourceRelativePath(csvFileName);
        string? match = null;

        foreach (var curPath in curPaths)
        {
            // Both sides are reduced, so a CSV name "Sales/Load.dtsx" matches
            // "source/_etl/Sales/Load.dtsx", and the reverse also holds.
            if (!string.Equals(SourceRelativePath(curPath), csvRelativePath, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            // Avoid guessing when the same source-relative package path appears more than once.
            if (match is not null)
            {
                return null;
            }

            match = curPath;
        }

        return match;
    }

    private static string NormalizePath(string path)
    {
        // Whitespace is trimmed before any "./" is stripped, and outer slashes are trimmed last.
        // For example, " .\.\Sales\Load.dtsx\" becomes "Sales/Load.dtsx".
        var normalized = path.Trim().Replace('\\', '/');
        while (normalized.StartsWith("./", StringComparison.Ordinal))
        {
            normalized = normalized[2..];
        }

        return normalized.Trim('/');
    }
}
