using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Threading;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common.Lineage;

/// <summary>
/// Default <see cref="IInputTreeFileIndex"/>: indexes the user-supplied input tree
/// once per session and answers relative-path lookups from that snapshot.
/// </summary>
[Export(typeof(IInputTreeFileIndex))]
public sealed class InputTreeFileIndex : IInputTreeFileIndex
{
    /// <summary>
    /// The script extensions carried by the index, so a sibling config or
    /// source file never wins a duplicate-basename tie-break.
    /// </summary>
    private static readonly string[] ScriptFileExtensions = [".bteq", ".btq", ".sql"];

    /// <summary>
    /// A single shared empty map is returned whenever there is no input tree to index.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, string> EmptyIndex =
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    private readonly Lazy<IReadOnlyDictionary<string, string>> index;

    [ImportingConstructor]
    public InputTreeFileIndex(IMigrationDataService migrationDataService)
    {
        string? inputPath = migrationDataService?.InputPath;
        // ExecutionAndPublication makes concurrent first lookups share one directory walk; the
        // input path is captured at construction.
        this.index = new Lazy<IReadOnlyDictionary<string, string>>(
            () => BuildIndex(inputPath), LazyThreadSafetyMode.ExecutionAndPublication);
    }

    /// <inheritdoc/>
    public string? GetRelativePath(string basename) =>
        string.IsNullOrEmpty(basename) ? null : this.index.Value.GetValueOrDefault(basename);

    private static IReadOnlyDictionary<string, string> BuildIndex(string? inputPath)
    {
        // A missing or nonexistent input directory yields an empty index, so every lookup returns
        // null.
        if (string.IsNullOrEmpty(inputPath) || !Directory.Exists(inputPath))
        {
            return EmptyIndex;
        }

        // Trailing separators are trimmed so the slice below leaves no leading separator and the
        // prefix test matches the root exactly.
        string rootPath = Path.GetFullPath(inputPath)
            .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

        var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        var scriptExtensions = new HashSet<string>(ScriptFileExtensions, StringComparer.OrdinalIgnoreCase);

        // First-wins on basename collisions: the enumeration order makes the
        // chosen file arbitrary.
        foreach (string filePath in Directory.EnumerateFiles(inputPath, "*", SearchOption.AllDirectories))
        {
            if (!scriptExtensions.Contains(Path.GetExtension(filePath)))
            {
                continue;
            }

            string basename = Path.GetFileName(filePath);
            string fullPath = Path.GetFullPath(filePath);
            // Files outside the root prefix, for example reached through a different path
            // spelling, fall back to the bare basename.
            string relativePath = fullPath.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase)
                ? fullPath[rootPath.Length..].TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                    .Replace(Path.DirectorySeparatorChar, '/')
                : basename;

            // TryAdd keeps the first path seen for a basename and ignores later duplicates.
            map.TryAdd(basename, relativePath);
        }

        return map;
    }
}
