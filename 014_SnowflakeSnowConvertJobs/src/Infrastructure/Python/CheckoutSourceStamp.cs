using System.Security.Cryptography;
using System.Text;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Python;

/// <summary>
/// Records which checkout's source an editable venv package was installed from, so a later
/// activation can reject a venv installed from a different checkout instead of silently
/// scanning against it.
/// </summary>
/// <remarks>
/// The source is fingerprinted by <em>content</em>, not by the installed version.
/// </remarks>
internal static class CheckoutSourceStamp
{
    internal const string FileName = ".scai-checkout-source";

    /// <summary>
    /// Tab separates path from fingerprint; Read splits on the last tab, so a path containing a tab
    /// still round-trips because the hex fingerprint never contains one.
    /// </summary>
    private const char Separator = '\t';

    // Recorded for a file or directory that could not be read.
    private const string UnreadableMarker = "<unreadable>";

    /// <summary>
    /// Matched by name at any depth and case-insensitively; these hold build output, caches or
    /// environments, so churn there must not move the fingerprint.
    /// </summary>
    private static readonly HashSet<string> IgnoredDirectoryNames = new(StringComparer.OrdinalIgnoreCase)
    {
        ".git", "__pycache__", ".venv", "venv", ".tox", ".nox", ".hatch", ".eggs",
        ".pytest_cache", ".mypy_cache", ".ruff_cache", "node_modules", "build", "dist",
    };

    /// <summary>
    /// Fingerprints each checkout's editable source. Checkouts that resolve to the same path
    /// collapse to one key.
    /// </summary>
    internal static IReadOnlyDictionary<string, string> Compute(IEnumerable<string> checkoutPaths)
    {
        // Normalizing before Distinct makes "a/b/" and "a/b" one key, so the dictionary build
        // cannot throw on duplicates.
        return checkoutPaths
            .Select(NormalizePath)
            .Distinct(StringComparer.Ordinal)
            .ToDictionary(path => path, Fingerprint, StringComparer.Ordinal);
    }

    internal static string Fingerprint(string checkoutPath)
    {
        var checkout = NormalizePath(checkoutPath);
        using var hash = IncrementalHash.CreateHash(HashAlgorithmName.SHA256);

        // The "." label separates the main tree from force-include trees, so the same relative
        // path in both hashes differently.
        AppendTree(hash, ".", checkout);

        // `force-include` entries extend the wheel from outside the package. They are part of
        // the installed package, so an edit has to show up here exactly like a source edit.
        foreach (var source in ReadForceIncludeSources(checkout))
        {
            // Only the source path is hashed, so editing a destination does not move the fingerprint.
            AppendTree(hash, $"force-include:{source}", Path.GetFullPath(Path.Combine(checkout, source)));
        }

        // Lowercase hex keeps the stored value comparable by ordinal equality in FindMismatch.
        return Convert.ToHexStringLower(hash.GetHashAndReset());
    }

    /// <summary>Reads a venv's stamp, or <c>null</c> when it was never stamped.</summary>
    internal static IReadOnlyDictionary<string, string>? Read(string venvPath)
    {
        var file = Path.Combine(venvPath, FileName);
        if (!File.Exists(file))
        {
            return null;
        }

        var stamp = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (var line in File.ReadAllLines(file))
        {
            var separator = line.LastIndexOf(Separator);
            // Skips lines with no tab and lines whose key would be empty (tab at index 0).
            if (separator <= 0)
            {
                continue;
            }

            // A repeated key keeps its last value.
            stamp[line[..separator]] = line[(separator + 1)..];
        }

        return stamp;
    }

    internal static void Write(string venvPath, IReadOnlyDictionary<string, string> stamp)
    {
        // An empty stamp writes no file, so Read later returns null rather than an empty map.
        if (stamp.Count == 0)
        {
            return;
        }

        // Sorted by key so the same stamp always writes identical bytes.
        var lines = stamp
            .OrderBy(entry => entry.Key, StringComparer.Ordinal)
            .Select(entry => $"{entry.Key}{Separator}{entry.Value}");
        File.WriteAllLines(Path.Combine(venvPath, FileName), lines);
    }

    /// <summary>
    /// Explains why a venv installed from <paramref name="recorded"/> cannot serve
    /// <paramref name="pinnedCheckouts"/>, or returns <c>null</c> when it can.
    /// </summary>
    internal static string? FindMismatch(IReadOnlyDictionary<string, string>? recorded, IEnumerable<string> pinnedCheckouts)
    {
        // Normalized the same way as Compute so pinned paths match recorded keys.
        var pinned = pinnedCheckouts
            .Select(NormalizePath)
            .Distinct(StringComparer.Ordinal)
            .ToArray();

        if (recorded is null)
        {
            // Never stamped: only acceptable when nothing pins a checkout.
            return pinned.Length == 0
                ? null
                : $"it records no checkout source, so it was not installed from {string.Join(", ", pinned)}";
        }

        // Only pinned checkouts must be recorded; extra recorded checkouts are still checked
        // below.
        var absent = pinned.FirstOrDefault(path => !recorded.ContainsKey(path));
        if (absent is not null)
        {
            return $"it was installed from {string.Join(", ", recorded.Keys.Order(StringComparer.Ordinal))}, not from checkout {absent}";
        }

        // Ordered so that, with several problems, the same message is reported each time.
        foreach (var (checkout, installed) in recorded.OrderBy(entry => entry.Key, StringComparer.Ordinal))
        {
            if (!Directory.Exists(checkout))
            {
                return $"checkout {checkout} it was installed from no longer exists";
            }

            // Recomputes the full content hash, so this walks every recorded checkout's tree.
            if (!string.Equals(Fingerprint(checkout), installed, StringComparison.Ordinal))
            {
                return $"the source in checkout {checkout} changed since it was installed";
            }
        }

        return null;
    }

    private static string NormalizePath(string path)
    {
        return Path.TrimEndingDirectorySeparator(Path.GetFullPath(path));
    }

    /// <summary>
    /// The `[tool.hatch.build.targets.wheel.force-include]` source entries of a checkout's root project.
    /// </summary>
    /// <remarks>
    /// Returns <c>[]</c> on any shape this reader does not recognise, so only the source tree
    /// is fingerprinted.
    /// </remarks>
    private static IEnumerable<string> ReadForceIncludeSources(string checkoutPath)
    {
        var pyproject = Path.Combine(checkoutPath, "pyproject.toml");
        if (!File.Exists(pyproject))
        {
            return [];
        }

        object document;
        try
        {
            document = TomlDocuments.ToModel(File.ReadAllText(pyproject));
        }
        catch (Tomlyn.TomlException)
        {
            return [];
        }

        // Each step must be a table holding the next key; any other shape returns empty.
        foreach (var key in new[] { "tool", "hatch", "build", "targets", "wheel", "force-include" })
        {
            if (document is not Tomlyn.Model.TomlTable table || !table.TryGetValue(key, out document))
            {
                return [];
            }
        }

        return document is Tomlyn.Model.TomlTable forceInclude
            ? forceInclude.Keys.Order(StringComparer.Ordinal)
            : [];
    }

    private static void AppendTree(IncrementalHash hash, string label, string root)
    {
        // A force-include source may be a single file; it is hashed under relative path ".".
        if (File.Exists(root))
        {
            AppendFile(hash, label, ".", root);
            return;
        }

        if (!Directory.Exists(root))
        {
            // A missing tree still contributes its label, so a source appearing or vanishing moves
            // the fingerprint.
            hash.AppendData(Encoding.UTF8.GetBytes($"{label}\0<missing>\n"));
            return;
        }

        var entries = new List<(string Path, bool Directory)>();
        CollectSourceEntries(root, entries);
        // Separators are unified to '/' and entries sorted ordinally, so enumeration order and
        // platform do not change the hash.
        foreach (var (path, isDirectory, relative) in entries
                     .Select(entry => (entry.Path, entry.Directory, Relative: Path.GetRelativePath(root, entry.Path).Replace('\\', '/')))
                     .OrderBy(entry => entry.Relative, StringComparer.Ordinal))
        {
            if (isDirectory)
            {
                // Directory entries only come from CollectSourceEntries failing to enumerate, so
                // every one is marked unreadable.
                hash.AppendData(Encoding.UTF8.GetBytes($"{label}\0{relative}/\0{UnreadableMarker}\n"));
            }
            else
            {
                AppendFile(hash, label, relative, path);
            }
        }
    }

    private static void AppendFile(IncrementalHash hash, string label, string relativePath, string file)
    {
        // NUL separators keep label and path from running into each other and colliding.
        hash.AppendData(Encoding.UTF8.GetBytes($"{label}\0{relativePath}\0"));
        try
        {
            using var stream = File.OpenRead(file);
            // Each file adds its own SHA-256 digest, so a file's size does not change the record
            // shape.
            hash.AppendData(SHA256.HashData(stream));
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            // An unreadable file still yields a record, distinct from any digest.
            hash.AppendData(Encoding.UTF8.GetBytes(UnreadableMarker));
        }

        hash.AppendData("\n"u8);
    }

    /// <summary>
    /// Reparse points and environment directories contribute neither entries nor descendants.
    /// </summary>
    /// <remarks>
    /// <b>A directory that cannot be enumerated is reported on its own</b>, so its failure
    /// still moves the fingerprint.
    /// </remarks>
    private static void CollectSourceEntries(string directory, List<(string Path, bool Directory)> entries)
    {
        DirectoryInfo info;
        FileInfo[] files;
        DirectoryInfo[] subdirectories;
        try
        {
            info = new DirectoryInfo(directory);
            files = info.GetFiles();
            subdirectories = info.GetDirectories();
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            entries.Add((directory, true));
            return;
        }

        // Compiled bytecode is skipped so running the code does not change the fingerprint.
        entries.AddRange(files
            .Where(file => !file.Name.EndsWith(".pyc", StringComparison.OrdinalIgnoreCase))
            .Select(file => (file.FullName, false)));

        foreach (var subdirectory in subdirectories)
        {
            // Reparse points are not followed, which also avoids cycles through links.
            var reparse = subdirectory.Attributes.HasFlag(FileAttributes.ReparsePoint);
            // Egg-info directories hold generated metadata and are skipped like the named ones.
            var ignored = IgnoredDirectoryNames.Contains(subdirectory.Name)
                          || subdirectory.Name.EndsWith(".egg-info", StringComparison.OrdinalIgnoreCase);
            if (!reparse && !ignored)
            {
                CollectSourceEntries(subdirectory.FullName, entries);
            }
        }
    }
}
