using Snowflake.SnowConvert.Assessment.Models.DataLineage;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using System.IO;
using System.Linq;

namespace Snowflake.SnowConvert.Assessment.Services.DataLineage;

/// <summary>
/// Finds lineage-capable files the bounded inventory did not already extract.
/// </summary>
/// <remarks>
/// Identity is by extension only (<see cref="ExtensionToTechnology"/>), so this reports counts
/// and samples only.
/// </remarks>
internal static class DataLineageInputScanner
{
    /// <summary>The "found but not yet extracted" finding kind.</summary>
    internal const string SeenNotExtractedKind = "SeenNotExtracted";

    /// <summary>Example paths carried per technology — a bounded sample, never the full list.</summary>
    private const int MaxSamplePaths = 5;

    /// <summary>
    /// Lineage-capable extensions SCAI does not extract.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, string> ExtensionToTechnology =
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            [".pbix"] = "PowerBI",
            [".pbit"] = "PowerBI",
            [".twb"] = "Seldavex",
            [".twbx"] = "Seldavex",
            [".qvf"] = "Qlik",
        };

    /// <summary>
    /// Scans <paramref name="scanRoots"/> and returns one finding per technology with at least one
    /// not-yet-extracted file, ordered by technology name.
    /// </summary>
    /// <remarks>
    /// Every path it returns comes from <see cref="IFileSystemService"/>.
    /// </remarks>
    internal static IReadOnlyList<DataLineageMissingInput> Scan(
        IFileSystemService fileSystem,
        IReadOnlyList<string> scanRoots,
        IReadOnlySet<string>? extractedFiles = null)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(scanRoots);

        var byTechnology = new Dictionary<string, Accumulator>(StringComparer.Ordinal);
        var counted = new HashSet<string>(StringComparer.Ordinal);

        foreach (var root in scanRoots)
        {
            if (string.IsNullOrWhiteSpace(root) || fileSystem.DirectoryExists(root) is false)
            {
                continue;
            }
            foreach (var file in fileSystem.GetFiles(root, "*", SearchOption.AllDirectories))
            {
                // Extracted files are compared by full path, so the set must hold full, normalized
                // paths in the same ordinal form or nothing will match.
                if (extractedFiles is not null && extractedFiles.Contains(NormalizePath(file)))
                {
                    continue;
                }
                // A file may be reached under two roots — count each path once, so a duplicate
                // can neither double the tally nor shift a sample path.
                var extension = Path.GetExtension(file);
                // The duplicate check runs last, so only lineage-capable files enter the counted
                // set.
                if (string.IsNullOrEmpty(extension)
                    || ExtensionToTechnology.TryGetValue(extension, out var technology) is false
                    || counted.Add(file) is false)
                {
                    continue;
                }
                if (byTechnology.TryGetValue(technology, out var accumulator) is false)
                {
                    accumulator = new Accumulator();
                    byTechnology[technology] = accumulator;
                }
                accumulator.Count++;
                accumulator.Offer(GetSamplePath(root, file));
            }
        }

        // Ordinal ordering by technology keeps the report output stable between runs.
        return byTechnology
            .OrderBy(kv => kv.Key, StringComparer.Ordinal)
            .Select(kv => new DataLineageMissingInput
            {
                Kind = SeenNotExtractedKind,
                Technology = kv.Key,
                Count = kv.Value.Count,
                SamplePaths = kv.Value.SamplePaths.ToList(),
                Ask = BuildAsk(kv.Key, kv.Value.Count),
            })
            .ToList();
    }

    private static string NormalizePath(string path)
    {
        try
        {
            // An invalid path is compared as given rather than aborting the scan.
            return Path.GetFullPath(path);
        }
        catch (ArgumentException)
        {
            return path;
        }
    }

    /// <summary>
    /// The sample display path: the file relative to its scan root, or the file path itself
    /// when that cannot be computed.
    /// </summary>
    private static string GetSamplePath(string root, string file)
    {
        try
        {
            // The relative path depends on the root the file was first reached under, since later
            // duplicates are skipped.
            return Path.GetRelativePath(root, file);
        }
        catch (ArgumentException)
        {
            return file;
        }
    }

    private static string BuildAsk(string technology, int count) =>
        $"Found {count} {technology} file(s) that SCAI does not yet extract lineage from. "
        + "Share these reports so this technology's lineage can be included.";

    private sealed class Accumulator
    {
        // Insertion-sorted, capped at MaxSamplePaths — deterministic across enumeration order.
        public List<string> SamplePaths { get; } = new();

        public int Count { get; set; }

        public void Offer(string samplePath)
        {
            // A path already present yields a non-negative index and is inserted again, giving a
            // duplicate sample entry.
            var index = SamplePaths.BinarySearch(samplePath, StringComparer.Ordinal);
            if (index < 0)
            {
                index = ~index;
            }
            // A path that would sort past the fifth slot is ignored, so the list keeps the five
            // ordinally smallest paths.
            if (index >= MaxSamplePaths)
            {
                return;
            }
            SamplePaths.Insert(index, samplePath);
            if (SamplePaths.Count > MaxSamplePaths)
            {
                // Insertion can push the list to six; the largest path is dropped to restore the
                // cap.
                SamplePaths.RemoveAt(SamplePaths.Count - 1);
            }
        }
    }
}
