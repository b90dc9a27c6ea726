#nullable enable
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Helpers for manipulating paths as they are persisted into the code unit registry.
/// The registry always stores POSIX-style (forward-slash) paths.
/// </summary>
public static class RegistryPath
{
    /// <summary>The path separator used by the code unit registry, on every platform.</summary>
    public const char Separator = '/';

    /// <summary>The current-directory segment. It is skipped when segments are combined.</summary>
    private const string DotSegment = ".";

    /// <summary>
    /// The "current directory" prefix, dropped from the start of a normalized path.
    /// </summary>
    private const string DotPrefix = "./";

    /// <summary>
    /// Converts a path to registry form. A lone current-directory segment is
    /// reduced to empty. No filesystem access.
    /// </summary>
    /// <param name="path">A native or already-registry path.</param>
    /// <returns>The path with <see cref="Separator"/>.</returns>
    public static string Normalize(string path) =>
        Normalize(path, Path.DirectorySeparatorChar);

    /// <summary>
    /// Converts a path to registry form, replacing <paramref name="osSeparator"/>
    /// with <see cref="Separator"/>. Separated out so tests do not depend on the OS
    /// they run on. Backslash is <b>not</b> treated as a separator when the OS one
    /// is already forward-slash — a registry path is handed over verbatim.
    /// </summary>
    /// <param name="path">The path to convert.</param>
    /// <param name="osSeparator">The separator the incoming path uses.</param>
    /// <returns>The normalized path.</returns>
    public static string Normalize(string path, char osSeparator)
    {
        // Null and empty input both give an empty string, so callers never get null back.
        if (string.IsNullOrEmpty(path)) return string.Empty;

        var normalized = path;
        // On a forward-slash OS backslashes are left as they are, so a name that contains a
        // backslash survives unchanged.
        if (osSeparator != Separator)
        {
            normalized = normalized.Replace(osSeparator, Separator);
        }
        return StripDotPrefix(normalized);
    }

    /// <summary>
    /// Reduces a path to its comparison key: backslashes become
    /// <see cref="Separator"/> and a leading <c>./</c> (or a lone <c>.</c>) is dropped,
    /// whatever the OS.
    /// </summary>
    /// <param name="path">A path in any form, project-relative or absolute.</param>
    /// <returns>The comparison key, or empty when there is none.</returns>
    public static string ComparisonKey(string path)
    {
        if (string.IsNullOrEmpty(path)) return string.Empty;
        // Unlike Normalize, this always maps backslashes, so C:\a\b and ./C:/a/b give the same
        // key, C:/a/b, on any OS.
        return StripDotPrefix(path.Replace('\\', Separator));
    }

    /// <summary>
    /// Joins segments with <see cref="Separator"/>. A single leading separator in
    /// the first segment is preserved, because the registry uses it to mark an
    /// absolute path (<c>/home/x</c>) and <c>Combine("/", "users", "x")</c> must
    /// therefore return <c>/users/x</c>. A drive colon is never stripped.
    /// </summary>
    /// <param name="segments">Path segments; null and empty ones are skipped.</param>
    /// <returns>The joined path, or empty when there are no segments.</returns>
    public static string Combine(params string[] segments)
    {
        if (segments == null || segments.Length == 0) return string.Empty;

        var parts = new List<string>();
        var absolute = false;
        var trailingSeparator = false;
        var first = true;

        foreach (var raw in segments)
        {
            // Each segment is normalized first, so a leading "./" is gone before the check for an
            // absolute first segment.
            var segment = Normalize(raw);
            if (segment.Length == 0) continue;

            if (first)
            {
                // Only the first non-empty segment decides whether the result is absolute; a
                // leading separator on a later segment is dropped during the split.
                absolute = segment[0] == Separator;
                first = false;
            }
            // Only the last non-empty segment decides the trailing separator: Combine("a/", "b")
            // gives "a/b", and Combine("a", "b/") gives "a/b/".
            trailingSeparator = segment[^1] == Separator;

            foreach (var part in segment.Split(Separator))
            {
                // Empty parts from doubled separators and "." parts are skipped, so "a//./b"
                // becomes "a/b"; ".." is kept as it is.
                if (part.Length == 0 || part == DotSegment) continue;
                parts.Add(part);
            }
        }

        if (parts.Count == 0)
        {
            // With no parts left, "/" or "./" still gives "/", and anything else gives empty.
            return (absolute || trailingSeparator) ? Separator.ToString() : string.Empty;
        }

        var builder = new StringBuilder();
        if (absolute) builder.Append(Separator);
        builder.AppendJoin(Separator, parts);
        if (trailingSeparator) builder.Append(Separator);
        return builder.ToString();
    }

    /// <summary>
    /// Gets <paramref name="fullPath"/> relative to <paramref name="basePath"/> in
    /// registry form.
    /// </summary>
    /// <param name="basePath">The folder to take the path relative to.</param>
    /// <param name="fullPath">The absolute (or relative) path to convert.</param>
    /// <returns>The registry-form relative path.</returns>
    public static string RelativeFrom(string basePath, string fullPath)
    {
        // Trailing separators are trimmed before resolving, so "C:\p\" and "C:\p" count as the
        // same base.
        var fullBase = Path.GetFullPath(TrimTrailingSeparators(basePath));
        var full = Path.GetFullPath(TrimTrailingSeparators(fullPath));
        return Normalize(Path.GetRelativePath(fullBase, full));
    }

    // A lone "." becomes empty; otherwise a single leading "./" is removed.
    private static string StripDotPrefix(string path)
    {
        // Only one "./" is removed, so "././a" becomes "./a".
        if (path == DotSegment) return string.Empty;
        if (path.StartsWith(DotPrefix, StringComparison.Ordinal))
        {
            return path.Substring(DotPrefix.Length);
        }
        return path;
    }

    // The Length guard keeps a filesystem root from being trimmed to nothing.
    private static string TrimTrailingSeparators(string path)
    {
        var trimmed = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        // If trimming leaves nothing, as for "/", or a bare drive such as "C:", the original path is returned.
        return trimmed.Length > 0 && trimmed[^1] != Path.VolumeSeparatorChar ? trimmed : path;
    }
}
