using System.IO.Abstractions;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Testing.Seed.Etl;

/// <summary>
/// Shared path heuristics for ETL seed part classification and file discovery.
/// </summary>
internal static class EtlPartPaths
{
    // The converter's recorded type discriminator for a package part.
    internal const string PackagePartType = "Microsoft.Package";

    private const string SnowflakeRootSegment = "snowflake";

    private const string EtlRootSegment = "_etl";

    /// <summary>
    /// Whether a converted part is a SQL Server Integration Services package part.
    /// </summary>
    /// <remarks>
    /// Matches the converter's recorded type discriminator rather than the file
    /// extension. Returns false for a null part type, so a part recorded without
    /// one is never claimed.
    /// </remarks>
    internal static bool IsPackagePart(Parts part)
        => string.Equals(part.PartType, PackagePartType, StringComparison.OrdinalIgnoreCase);

    internal static string SourceStem(string sourcePath)
        => System.IO.Path.GetFileNameWithoutExtension(sourcePath.Replace('\\', '/'));

    /// <summary>
    /// Replaces backslashes with forward slashes and trims whitespace and
    /// trailing slashes so manifest target_path strings compare cleanly.
    /// Returns null for empty or whitespace-only values.
    /// </summary>
    internal static string? NormalizeSeparators(string? path)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return null;
        }

        // Trim runs before TrimEnd, so " a/b/ " becomes "a/b"; a path of only slashes yields null.
        var normalized = path.Trim().Replace('\\', '/').TrimEnd('/');
        return normalized.Length == 0 ? null : normalized;
    }

    /// <summary>
    /// The project directory recorded for a part: drops the file name when the
    /// recorded path has one. Distinguishing a file name from a directory leaf is
    /// heuristic — a leaf carrying a dot reads as a file name and is trimmed.
    /// </summary>
    internal static string ProjectDirComponent(string path)
    {
        var trimmed = path.TrimEnd('/');
        var lastSlash = trimmed.LastIndexOf('/');
        var leaf = lastSlash < 0 ? trimmed : trimmed[(lastSlash + 1)..];
        // "dbt/proj" stays whole, "dbt/proj/x.yml" gives "dbt/proj", and a bare "x.yml" gives an
        // empty string.
        return leaf.Contains('.', StringComparison.Ordinal)
            ? lastSlash < 0 ? string.Empty : trimmed[..lastSlash]
            : trimmed;
    }

    /// <summary>
    /// The longest whole-segment directory prefix every given directory shares, or
    /// empty when they share none (or the list is empty).
    /// </summary>
    internal static string LongestCommonDirPrefix(IReadOnlyList<string> dirs)
    {
        if (dirs.Count == 0)
        {
            return string.Empty;
        }

        var split = dirs.Select(p => p.Split('/')).ToList();
        var minLen = split.Min(parts => parts.Length);
        var common = new List<string>();
        for (var i = 0; i < minLen; i++)
        {
            var segment = split[0][i];
            // Segments compare case-sensitively, and callers are expected to pass already
            // normalized forward-slash paths.
            if (!split.All(parts => parts[i] == segment))
            {
                break;
            }

            common.Add(segment);
        }

        // ["a/b/c","a/b/d"] gives "a/b"; ["a","b"] gives empty.
        return common.Count == 0 ? string.Empty : string.Join('/', common);
    }

    /// <summary>
    /// Ordered path candidates of a recorded part path: first the path itself
    /// when rooted, or joined to the project root; then, for a relative path
    /// opening with "snowflake/" but not "snowflake/_etl/", the same path with
    /// the "_etl" layer inserted after the "snowflake" segment.
    /// </summary>
    internal static IEnumerable<string> EnumeratePartPathCandidates(string path, string projectRoot)
    {
        var normalized = path
            .Replace('\\', System.IO.Path.DirectorySeparatorChar)
            .Replace('/', System.IO.Path.DirectorySeparatorChar);
        var innerPrefix = "." + System.IO.Path.DirectorySeparatorChar;
        // Only one leading "./" is stripped; a deeper "./" is left to the file system.
        if (normalized.StartsWith(innerPrefix, StringComparison.Ordinal))
        {
            normalized = normalized[innerPrefix.Length..];
        }

        yield return System.IO.Path.IsPathRooted(normalized)
            ? normalized
            : System.IO.Path.Combine(projectRoot, normalized);
        // A rooted path has exactly one candidate; the "_etl" variant is only built for relative
        // paths.
        if (System.IO.Path.IsPathRooted(normalized))
        {
            yield break;
        }

        var segments = normalized.Split(
            System.IO.Path.DirectorySeparatorChar,
            StringSplitOptions.RemoveEmptyEntries);
        if (segments.Length < 2
            || !segments[0].Equals(SnowflakeRootSegment, StringComparison.OrdinalIgnoreCase)
            || segments[1].Equals(EtlRootSegment, StringComparison.OrdinalIgnoreCase))
        {
            yield break;
        }

        // The "_etl" layer inserted after the root segment, keeping the rest intact.
        var collapsed = new string[segments.Length + 1];
        collapsed[0] = segments[0];
        collapsed[1] = EtlRootSegment;
        // "snowflake/proj/dbt_project.yml" becomes "snowflake/_etl/proj/dbt_project.yml" under the
        // project root.
        Array.Copy(segments, 1, collapsed, 2, segments.Length - 1);
        yield return System.IO.Path.Combine(
            projectRoot,
            System.IO.Path.Combine(collapsed));
    }
}
