using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using ProjectPathUtils = Snowflake.SnowConvert.Jobs.Services.Project.ProjectPathUtils;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// Reads the engine's duplicate-objects report and decides, per duplicated object, which copy in
/// source/ is kept and which are left out (by --keep, or the first copy under keep-first).
/// </summary>
/// <remarks>
/// The engine's registry validation reports duplicates as a block that opens with
/// <see cref="DuplicateReportHeader"/>, then one section per object type ("Tables:"), one line per
/// object ("- db.schema.name (2 occurrences)") and one line per copy ("  → path/in/source.sql").
/// </remarks>
public static class CodeAddDuplicateObjects
{
    /// <summary>First line of the engine's duplicate-objects report.</summary>
    public const string DuplicateReportHeader = "Duplicate objects were detected.";

    /// <summary>Context key of the suggested --keep choices added by <see cref="WithResolutionHint"/>.</summary>
    public const string KeepFirstHintContextKey = "Keep-first choice";

    private const string KeepPolicy = "keep";
    private const string KeepFirstPolicy = "keep-first";
    private const string SourcePrefix = "source/";

    private static readonly Regex SectionLine = new(@"^(?<heading>\S.*):\s*$", RegexOptions.Compiled);
    private static readonly Regex ObjectLine = new(@"^-\s+(?<id>.+?)\s+\(\d+\s+occurrences?\)\s*$", RegexOptions.Compiled);
    private static readonly Regex PathLine = new(@"^\s+→\s+(?<path>.+?)\s*$", RegexOptions.Compiled);

    /// <summary>
    /// The engine's section headings, back to the object types they were made from.
    /// </summary>
    private static readonly Dictionary<string, string> ObjectTypeOfHeading = new(StringComparer.OrdinalIgnoreCase)
    {
        ["Tables"] = "TABLE",
        ["Views"] = "VIEW",
        ["Materialized views"] = "MATERIALIZED VIEW",
        ["Procedures"] = "PROCEDURE",
        ["Functions"] = "FUNCTION",
        ["Indexes"] = "INDEX",
        ["Triggers"] = "TRIGGER",
        ["Sequences"] = "SEQUENCE",
        ["Unknown"] = string.Empty,
    };

    /// <summary>
    /// True when the error carries the engine's duplicate-objects report; the groups are the
    /// objects it lists with their copies.
    /// </summary>
    public static bool TryParse(Error? error, out IReadOnlyList<DuplicateObjectGroup> groups)
    {
        groups = [];
        if (error is null)
        {
            return false;
        }

        var texts = new List<string> { error.Message };
        texts.AddRange(error.Context.Values.OfType<string>());
        var report = texts.FirstOrDefault(t => t.Contains(DuplicateReportHeader, StringComparison.Ordinal));
        if (report is null)
        {
            return false;
        }

        var parsed = Parse(report[report.IndexOf(DuplicateReportHeader, StringComparison.Ordinal)..]);
        groups = parsed;
        return parsed.Count > 0;
    }

    private static List<DuplicateObjectGroup> Parse(string report)
    {
        var groups = new List<DuplicateObjectGroup>();
        string? objectType = null;
        string? id = null;
        var paths = new List<string>();

        void Flush()
        {
            if (id is not null)
            {
                groups.Add(new DuplicateObjectGroup(objectType ?? string.Empty, id, paths.ToList()));
            }
            id = null;
            paths.Clear();
        }

        foreach (var rawLine in report.Replace("\r\n", "\n").Split('\n'))
        {
            var line = rawLine.TrimEnd();
            if (line.Length == 0)
            {
                Flush();
                continue;
            }

            if (PathLine.Match(line) is { Success: true } pathMatch)
            {
                if (id is not null)
                {
                    paths.Add(ProjectPathUtils.ToPosixPath(pathMatch.Groups["path"].Value));
                }
                continue;
            }

            if (ObjectLine.Match(line) is { Success: true } objectMatch)
            {
                Flush();
                id = objectMatch.Groups["id"].Value;
                continue;
            }

            if (SectionLine.Match(line) is { Success: true } sectionMatch)
            {
                Flush();
                var heading = sectionMatch.Groups["heading"].Value.Trim();
                objectType = ObjectTypeOfHeading.TryGetValue(heading, out var type) ? type : heading.ToUpperInvariant();
            }
            // Any other line (the report's header lines, a following report) ends nothing here.
        }

        Flush();
        return groups;
    }

    /// <summary>
    /// Decides which copy of each duplicated object stays. A --keep value names the copy to keep by
    /// its input path (relative to the input root) or as "source/&lt;path&gt;"; under keep-first the
    /// copy that was already in the project, else the first by input path, is kept. Objects neither
    /// rule decides stay unresolved.
    /// </summary>
    public static Result<DuplicateResolution> Resolve(
        IReadOnlyList<DuplicateObjectGroup> duplicates,
        Func<string, bool> existedBeforeAdd,
        IReadOnlyDictionary<string, DuplicateFileOrigin> origins,
        IReadOnlyList<string> keep,
        bool keepFirst)
    {
        var skips = new List<CodeAddSkippedDuplicate>();
        var unresolved = new List<DuplicateObjectGroup>();
        var usedKeeps = new HashSet<string>(StringComparer.Ordinal);

        foreach (var group in duplicates)
        {
            var copies = Copies(group, existedBeforeAdd, origins);
            var label = Label(group);

            var projectCopies = copies.Where(c => c.FromProject).ToList();
            if (projectCopies.Count > 1)
            {
                return Result<DuplicateResolution>.Failure(
                    ScErrors.Add.DuplicatesAlreadyInProject,
                    ("Object", label),
                    ("Files", string.Join(", ", projectCopies.Select(c => SourcePrefix + c.Path))));
            }

            var chosen = copies.Where(c => keep.Any(k => Names(c, k))).ToList();
            if (chosen.Count > 1)
            {
                var keepValue = keep.First(k => Names(chosen[0], k) || Names(chosen[1], k));
                return Result<DuplicateResolution>.Failure(
                    ScErrors.Add.KeepChoiceInvalid,
                    ("Keep", keepValue),
                    ("Reason", $"more than one copy of {label} is named: {string.Join(", ", chosen.Select(DisplayPath))}"));
            }

            DuplicateCopy? kept;
            string policy;
            if (chosen.Count == 1)
            {
                kept = chosen[0];
                policy = KeepPolicy;
                usedKeeps.UnionWith(keep.Where(k => Names(kept, k)));
            }
            else if (keepFirst)
            {
                kept = FirstCopy(copies);
                policy = KeepFirstPolicy;
            }
            else
            {
                unresolved.Add(group);
                continue;
            }

            // A copy that is left out must be traceable to the input file it came from, so the
            // user can see what was dropped.
            var untraced = copies.Where(c => !c.FromProject && c.InputPaths.Count == 0).ToList();
            if (untraced.Count > 0)
            {
                return Result<DuplicateResolution>.Failure(
                    ScErrors.Add.DuplicateOriginUnknown,
                    ("Object", label),
                    ("Files", string.Join(", ", untraced.Select(c => SourcePrefix + c.Path))));
            }

            foreach (var copy in copies.Where(c => !ReferenceEquals(c, kept)))
            {
                skips.Add(new CodeAddSkippedDuplicate(
                    group.ObjectType,
                    group.Id,
                    copy.Path,
                    kept.Path,
                    copy.FromProject ? [SourcePrefix + copy.Path] : copy.InputPaths,
                    DisplayPath(kept),
                    policy));
            }
        }

        var unusedKeeps = keep.Where(k => !usedKeeps.Contains(k)).Distinct(StringComparer.Ordinal).ToList();
        return Result<DuplicateResolution>.Success(new DuplicateResolution(skips, unresolved, unusedKeeps));
    }

    /// <summary>
    /// The --keep values that keep-first would choose for the unresolved objects.
    /// </summary>
    public static IReadOnlyList<string> PlanKeepFirst(
        IReadOnlyList<DuplicateObjectGroup> unresolved,
        Func<string, bool> existedBeforeAdd,
        IReadOnlyDictionary<string, DuplicateFileOrigin> origins)
    {
        return unresolved
            .Select(group => FirstCopy(Copies(group, existedBeforeAdd, origins)))
            .Where(copy => copy is not null)
            .Select(copy => DisplayPath(copy!))
            .Distinct(StringComparer.Ordinal)
            .ToList();
    }

    /// <summary>
    /// The engine's error with the keep-first choices added, so the user can rerun with them.
    /// </summary>
    public static Error WithResolutionHint(Error duplicateError, IReadOnlyList<string> keepFirstChoices)
    {
        if (keepFirstChoices.Count == 0)
        {
            return duplicateError;
        }

        var context = duplicateError.Context
            .Where(kv => !string.Equals(kv.Key, KeepFirstHintContextKey, StringComparison.Ordinal))
            .Select(kv => (kv.Key, kv.Value!))
            .Append((KeepFirstHintContextKey, (object)string.Join(" ", keepFirstChoices.Select(c => $"--keep {c}"))))
            .ToArray();
        return Result.CreateError(duplicateError.Code, context);
    }

    /// <summary>
    /// Deletes the left-out copies from source/. The first file that cannot be deleted fails the
    /// step (ADD0020).
    /// </summary>
    public static Result RemoveSkippedFromSource(
        IReadOnlyList<CodeAddSkippedDuplicate> skips,
        string sourceRoot,
        IFileSystemService fileSystemService,
        ILogger? logger)
    {
        foreach (var path in skips.Select(s => s.Path).Distinct(StringComparer.Ordinal))
        {
            var absolute = Path.Combine(sourceRoot, path.Replace('/', Path.DirectorySeparatorChar));
            try
            {
                if (fileSystemService.FileExists(absolute))
                {
                    fileSystemService.DeleteFile(absolute);
                    logger?.LogInformation("Left the duplicate copy {Path} out of source/", path);
                }
            }
            catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
            {
                logger?.LogError(exception, "Could not delete the duplicate copy {Path}", path);
                return Result.Failure(ScErrors.Add.DuplicateRemovalFailed, ("Path", path), ("Reason", exception.Message));
            }
        }

        return Result.Success();
    }

    /// <summary>
    /// Tells the user which copies were left out and which were kept.
    /// </summary>
    public static void Report(IReadOnlyList<CodeAddSkippedDuplicate> skips, IAnsiConsole console, ILogger? logger)
    {
        if (skips.Count == 0)
        {
            return;
        }

        console.MarkupLine($"[yellow]Left out {skips.Count} duplicate cop{(skips.Count == 1 ? "y" : "ies")}:[/]");
        foreach (var skip in skips)
        {
            var label = (skip.ObjectType + " " + skip.Id).Trim();
            console.MarkupLine(
                $"[yellow]    {label.EscapeMarkup()}: {string.Join(", ", skip.InputPaths).EscapeMarkup()} (kept {skip.KeptInputPath.EscapeMarkup()}, {skip.Policy.EscapeMarkup()})[/]");
            logger?.LogInformation(
                "Duplicate {Object}: left out {Path}, kept {KeptPath} ({Policy})",
                label, skip.Path, skip.KeptPath, skip.Policy);
        }
    }

    private sealed record DuplicateCopy(string Path, bool FromProject, IReadOnlyList<string> InputPaths);

    private static List<DuplicateCopy> Copies(
        DuplicateObjectGroup group,
        Func<string, bool> existedBeforeAdd,
        IReadOnlyDictionary<string, DuplicateFileOrigin> origins)
    {
        return group.Paths
            .Select(ProjectPathUtils.ToPosixPath)
            .Distinct(StringComparer.Ordinal)
            .OrderBy(p => p, StringComparer.Ordinal)
            .Select(path => new DuplicateCopy(
                path,
                existedBeforeAdd(path),
                origins.TryGetValue(path, out var origin) ? origin.InputPaths : []))
            .ToList();
    }

    /// <summary>
    /// The copy already in the project, else the one whose first input path sorts first, else the
    /// first by its path in source/.
    /// </summary>
    private static DuplicateCopy? FirstCopy(IReadOnlyList<DuplicateCopy> copies) =>
        copies.FirstOrDefault(c => c.FromProject)
        ?? copies.Where(c => c.InputPaths.Count > 0)
            .OrderBy(c => c.InputPaths.Min(StringComparer.Ordinal), StringComparer.Ordinal)
            .FirstOrDefault()
        ?? copies.FirstOrDefault();

    private static bool Names(DuplicateCopy copy, string keep)
    {
        var value = ProjectPathUtils.ToPosixPath(keep);
        return string.Equals(value, SourcePrefix + copy.Path, StringComparison.Ordinal)
            || (!copy.FromProject && copy.InputPaths.Contains(value, StringComparer.Ordinal));
    }

    private static string DisplayPath(DuplicateCopy copy) =>
        copy.FromProject || copy.InputPaths.Count == 0 ? SourcePrefix + copy.Path : copy.InputPaths[0];

    private static string Label(DuplicateObjectGroup group) => (group.ObjectType + " " + group.Id).Trim();
}
