namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

using Results;
using Snowflake.SnowConvert.Jobs.Services.Project;

/// <summary>Facts the renderers show per duplicate group.</summary>
public static class CodeAddDuplicateEvidence
{
    public const string InputOrigin = "input";
    public const string ProjectOrigin = "project";
    public const string Known = "known";
    public const string Unknown = "unknown";
    public const string NextStepContextKey = "Next step";

    /// <summary>Joins the resolution groups and the per-path origin map back
    /// together so the renderers can show, for each copy, where it came from and
    /// how it differs.</summary>
    /// <param name="origins">Keyed by POSIX path.</param>
    public static IReadOnlyList<DuplicateGroupEvidence> Describe(
        IReadOnlyList<DuplicateObjectGroup> groups,
        IReadOnlyDictionary<string, DuplicateFileOrigin> origins,
        Func<string, bool> existedBeforeAdd,
        Func<string, (string Product, string Version)> databaseOfInput)
    {
        var evidence = new List<DuplicateGroupEvidence>(groups.Count);

        foreach (var group in groups)
        {
            // Paths are normalised, deduplicated and sorted ordinally. This keeps both the
            // baseline choice and the copy order stable across runs.
            var paths = group.Paths.Select(ProjectPathUtils.ToPosixPath).Distinct(StringComparer.Ordinal).OrderBy(p => p, StringComparer.Ordinal).ToList();
            string[]? baseline = null;
            var copies = new List<DuplicateCopyEvidence>(paths.Count);

            foreach (var path in paths)
            {
                var origin = origins.TryGetValue(path, out var o) ? o : null;
                var lines = (origin?.Definition ?? string.Empty).Split('\n');
                // The first path in ordinal order becomes the baseline. Its own DifferingLineCount
                // is therefore always 0, and every later copy is compared against it.
                baseline ??= lines;

                var fromProject = existedBeforeAdd(path);
                // Copies that were already in the project, or that have no origin, list no inputs
                // and need no database lookup.
                IReadOnlyList<DuplicateCopyInput> inputs = fromProject || origin == null
                    ? new List<DuplicateCopyInput>()
                    : origin.InputPaths.Select(inputPath =>
                    {
                        var (product, version) = databaseOfInput(inputPath);
                        return new DuplicateCopyInput(inputPath, product, version);
                    }).ToList();

                copies.Add(new DuplicateCopyEvidence(
                    path,
                    fromProject ? ProjectOrigin : InputOrigin,
                    inputs,
                    origin?.ContentKey ?? path,
                    origin == null || origin.Definition.Length == 0 ? 0 : lines.Length,
                    DifferingLineCount(baseline!, lines)));
            }

            var database = DatabaseOf(group.Id);
            evidence.Add(new DuplicateGroupEvidence(
                group.ObjectType,
                group.Id,
                database,
                string.Equals(database, "defaultdb", StringComparison.OrdinalIgnoreCase) ? Unknown : Known,
                copies));
        }

        return evidence;
    }

    /// <summary>Wraps the engine's error with the per-group evidence so each
    /// renderer can show where every copy came from and how it differs.</summary>
    /// <remarks>
    /// Keys other than <c>Duplicate groups</c> pass through unchanged.
    /// </remarks>
    /// <param name="nextStep">
    /// Added to the error for objects of unknown database.
    /// </param>
    public static Error UnresolvedError(
        Error engineError,
        IReadOnlyList<DuplicateGroupEvidence> unresolved,
        string? nextStep = null,
        IReadOnlyList<string>? unusedKeeps = null)
    {
        // --keep names that matched no collision are reported.
        (string Key, object Value)? unusedKeepsContext = unusedKeeps is { Count: > 0 }
            ? ("--keep not applied", string.Join(", ", unusedKeeps) + ": names no copy of these objects")
            : null;

        // If any group has an unknown database, the engine error is replaced by ADD0029, and its
        // context is not carried over.
        if (unresolved.Any(g => g.DatabaseStatus == Unknown))
        {
            // The Trim removes the leading space when ObjectType is empty.
            var labels = string.Join(", ", unresolved.Where(g => g.DatabaseStatus == Unknown)
                .Select(g => (g.ObjectType + " " + g.Id).Trim()));
            var unknownContext = new List<(string Key, object Value)>
            {
                ("Objects", labels),
                ("Duplicate groups", unresolved.Cast<object>().ToList()),
            };
            if (nextStep != null) unknownContext.Add((NextStepContextKey, nextStep));
            if (unusedKeepsContext != null) unknownContext.Add(unusedKeepsContext.Value);
            return Result.CreateError("ADD0029", unknownContext.ToArray());
        }

        // The existing "Duplicate groups" entry is dropped and replaced by the evidence list, so
        // the key appears only once.
        var context = engineError.Context
            .Where(kv => !string.Equals(kv.Key, "Duplicate groups", StringComparison.Ordinal))
            .Select(kv => (kv.Key, kv.Value))
            .Append(("Duplicate groups", (object)unresolved.Cast<object>().ToList()))
            .ToList();
        if (unusedKeepsContext != null) context.Add(unusedKeepsContext.Value);
        return Result.CreateError(engineError.Code, context.ToArray());
    }

    /// <summary>Database of a definition's qualified name; empty when unqualified.</summary>
    private static string DatabaseOf(string id)
    {
        var dot = id.IndexOf('.', StringComparison.Ordinal);
        // Strips bracket or quote delimiters from the first name part. For example, "[db].dbo.t"
        // gives "db", and an id with no dot gives an empty string.
        return (dot < 0 ? string.Empty : id[..dot]).Trim('[', ']', '"');
    }

    /// <summary>Multiset difference between two definitions, line by line.</summary>
    private static int DifferingLineCount(string[] first, string[] other)
    {
        // Counts each baseline line, so the result is a multiset difference. Example: baseline [a,
        // b, b] against [a, b, c] leaves one b unmatched and one extra c, which gives 2.
        var counts = new Dictionary<string, int>(StringComparer.Ordinal);
        foreach (var line in first) counts[line] = counts.GetValueOrDefault(line) + 1;

        var differing = 0;
        foreach (var line in other)
        {
            if (counts.TryGetValue(line, out var remaining) && remaining > 0)
            {
                counts[line] = remaining - 1;
            }
            else
            {
                differing++;
            }
        }
        // Lines only the baseline carries count as well.
        return differing + counts.Values.Sum();
    }
}
