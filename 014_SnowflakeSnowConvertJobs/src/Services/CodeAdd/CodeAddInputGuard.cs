using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// Add-flow guard against input that holds no file the selected dialect's engine can read.
/// </summary>
public static class CodeAddInputGuard
{
    /// <summary>
    /// Extensions accepted as input in addition to the engine's own list.
    /// </summary>
    public static readonly IReadOnlySet<string> NonEngineExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        ".dtsx",
        ".params",
        ".conmgr",
        ".xml",
        ".dsx",
        ".pbit",
        ".ispac",
    };

    /// <summary>
    /// Rejects the input with ADD0034 when it holds files but none with a supported extension.
    /// One supported file anywhere in the tree suffices. When the engine's extension list is
    /// unavailable, the input is empty, or it cannot be read, the guard defers and succeeds.
    /// </summary>
    /// <param name="excludePath">
    /// Path (file or directory) under <paramref name="absolutePath"/> to leave out of the
    /// enumeration.
    /// </param>
    public static Result RejectUnsupported(
        string absolutePath,
        SourceDialect dialect,
        Result<IReadOnlySet<string>> engineExtensions,
        string? excludePath = null)
    {
        IReadOnlySet<string>? readable;
        // Without a usable engine extension list the guard cannot decide what is readable, so it
        // lets the input through.
        if (engineExtensions is null || !engineExtensions.Ok || engineExtensions.Data is null)
        {
            return Result.Success();
        }
        readable = engineExtensions.Data;

        var anyInput = false;
        try
        {
            // Enumeration is lazy, so IO errors surface during the loop and are caught below.
            foreach (var file in EnumerateInputFiles(absolutePath, excludePath))
            {
                var extension = Path.GetExtension(file);
                if (readable.Contains(extension) || NonEngineExtensions.Contains(extension))
                {
                    return Result.Success();
                }

                // Set only after an unsupported file, which marks that the input was not empty.
                anyInput = true;
            }
        }
        catch (Exception ex) when (ex is UnauthorizedAccessException or IOException)
        {
            // Unreadable subtree: defer to the engine's own diagnostics rather than masking them.
            return Result.Success();
        }

        if (!anyInput)
        {
            // A tree with no files at all is reported elsewhere.
            return Result.Success();
        }

        var known = string.Join(
            ", ",
            readable.Concat(NonEngineExtensions)
                .Select(e => e.ToLowerInvariant())
                .Distinct(StringComparer.Ordinal)
                .Order(StringComparer.Ordinal));
        return Result.Failure(
            "ADD0034",
            ("InputPath", absolutePath),
            ("Dialect", dialect.ToString()),
            ("SupportedExtensions", known));
    }

    private static IEnumerable<string> EnumerateInputFiles(string absolutePath, string? excludePath)
    {
        if (File.Exists(absolutePath))
        {
            yield return absolutePath;
            yield break;
        }

        if (!Directory.Exists(absolutePath))
        {
            yield break;
        }

        // The excluded path only applies when it lies strictly within the enumerated directory.
        var excluded = string.IsNullOrEmpty(excludePath) ? null : AsDirectoryPrefix(excludePath);
        if (excluded != null)
        {
            var root = AsDirectoryPrefix(absolutePath);
            // An exclude path equal to the root, or one outside it, is ignored; otherwise every
            // file would be filtered out and the guard would pass empty input.
            if (excluded.Length <= root.Length || !excluded.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                excluded = null;
            }
        }

        var files = Directory.EnumerateFiles(absolutePath, "*", SearchOption.AllDirectories);
        if (excluded == null)
        {
            foreach (var file in files)
            {
                yield return file;
            }
            yield break;
        }

        foreach (var file in files)
        {
            // The comparison ignores case on every platform, so on case-sensitive file systems it
            // may exclude more than the exact path.
            if (!(Path.GetFullPath(file) + Path.DirectorySeparatorChar).StartsWith(excluded, StringComparison.OrdinalIgnoreCase))
            {
                yield return file;
            }
        }
    }

    private static string AsDirectoryPrefix(string path)
        => Path.TrimEndingDirectorySeparator(Path.GetFullPath(path)) + Path.DirectorySeparatorChar;
}
