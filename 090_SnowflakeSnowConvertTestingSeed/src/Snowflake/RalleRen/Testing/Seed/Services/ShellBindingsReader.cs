/*
 * Collects shell script files from the configured bindings sources, parses each one concurrently
 * with BashParser, and combines the results into one ShellBindingsParse. Read first resolves the
 * file list, then parses in parallel while keeping each file's values in its own slot. It finally
 * merges those slots sequentially, so the result depends on list order rather than thread timing.
 * Referenced argument positions from all files are unioned into one set.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Models;
using System.Collections.Concurrent;
using System.IO.Abstractions;

namespace Snowflake.SnowConvert.Testing.Seed.Services;

/// <summary>
/// Parses optional shell <c>--bindings-source</c> script files. Each source may be a
/// single <c>.sh/.ksh/.bash</c> file or a directory searched recursively for them.
/// Returns <see cref="ShellBindingsParse.Empty"/> (never null) when no source files are
/// found.
/// </summary>
internal sealed class ShellBindingsReader : IShellBindingsReader
{
    private readonly IScaiLogger _logger;
    private readonly IFileSystem _fileSystem;
    /// <summary>
    /// Compared case-insensitively, so a name ending in .SH also matches; the filter applies only
    /// to files found inside directories.
    /// </summary>
    private static readonly string[] ShellExtensions = [".sh", ".ksh", ".bash"];

    public ShellBindingsReader(IScaiLogger logger, IFileSystem fileSystem)
    {
        _logger = logger;
        _fileSystem = fileSystem;
    }

    public ShellBindingsParse Read(SeedOptions options)
    {
        var files = ResolveBindingsSourceFiles(options);
        // When every source is missing or holds no matching scripts, this returns before any
        // parsing or count logging.
        if (files.Count == 0)
        {
            return ShellBindingsParse.Empty;
        }

        var merged = new ConcurrentDictionary<string, ParsedValue>(StringComparer.Ordinal);
        var referenced = new HashSet<int>();
        // Indexed by the position Parallel.ForEach reports, so each iteration writes only its own
        // slot and needs no lock.
        var perFile = new List<KeyValuePair<string, ParsedValue>>[files.Count];
        Parallel.ForEach(files, (path, _, index) =>
        {
            var parsed = BashParser.ParseFile(path, _fileSystem, options.BindingsArgs, options.SourceBindingWrappers);
            var values = new List<KeyValuePair<string, ParsedValue>>();
            foreach (var (key, value) in parsed.Values)
            {
                // Files are parsed concurrently, so values are kept per file and merged below
                // in the sorted file order; a later file's value for the same key wins.
                values.Add(new KeyValuePair<string, ParsedValue>(key, value));
            }
            perFile[index] = values;
            if (parsed.ReferencedArgPositions.Count > 0)
            {
                // HashSet is not thread-safe, so concurrent unions are serialized here.
                lock (referenced)
                {
                    referenced.UnionWith(parsed.ReferencedArgPositions);
                }
            }
        });
        foreach (var values in perFile)
        {
            foreach (var (key, value) in values)
            {
                // Indexer assignment overwrites: if a.sh and then b.sh both set X, b.sh's value
                // remains.
                merged[key] = value;
            }
        }

        _logger.Info("Parsed bindings-source values", new Dictionary<string, object?>
        {
            ["files"] = files.Count,
            ["count"] = merged.Count
        });

        return new ShellBindingsParse(merged, referenced);
    }

    private IReadOnlyList<string> ResolveBindingsSourceFiles(SeedOptions options)
    {
        var resolved = new List<string>();
        foreach (var path in options.BindingsSources)
        {
            if (_fileSystem.Directory.Exists(path))
            {
                // Sorting is per directory, so the overall order still follows the order of
                // BindingsSources.
                resolved.AddRange(_fileSystem.Directory.EnumerateFiles(path, "*", SearchOption.AllDirectories)
                    .Where(f => ShellExtensions.Contains(Path.GetExtension(f), StringComparer.OrdinalIgnoreCase))
                    .OrderBy(f => f, StringComparer.Ordinal));
            }
            else if (_fileSystem.File.Exists(path))
            {
                // A file named directly is taken as it is, without the extension filter.
                resolved.Add(path);
            }
            else
            {
                _logger.Warning($"Bindings source not found: {path}; skipping.");
            }
        }
        return resolved;
    }
}
