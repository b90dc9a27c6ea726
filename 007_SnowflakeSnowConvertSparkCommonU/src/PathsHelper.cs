/*
 * Normalizes path strings by converting both slash styles to one separator and resolving them
 * through GetFullPath. Relative inputs stay relative because the current-directory prefix is
 * trimmed back off. NormalizePath and TrimStartPath call each other, and the loop ends because
 * TrimStartPath only re-normalizes paths that are already fully qualified. Also builds random file
 * names from a GUID.
 */
using System;
using System.IO;
using System.IO.Abstractions;

namespace Snowflake.SnowConvert.SparkCommon.Utils;

public static class PathsHelper
{
    /// <summary>
    /// Null or whitespace comes back untouched. Otherwise every backslash and slash becomes the
    /// target, so "a\b/c" with '/' gives "a/b/c". With no separator given, a real FileSystem
    /// supplies the platform one.
    /// </summary>
    public static string ChangeDirectorySeparator(string path, char? directorySeparator = null, IFileSystem? fileSystem = null)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return path;
        }

        fileSystem ??= new FileSystem();
        directorySeparator ??= fileSystem.Path.DirectorySeparatorChar;

        return path.Replace('\\', directorySeparator.Value)
            .Replace('/', directorySeparator.Value);
    }
    
    /// <summary>
    /// Applies the same null and whitespace passthrough as NormalizePath.
    /// </summary>
    public static string NormalizeFolderPath(string path, char? normalizedDirectorySeparator = null, bool calculateFullPath = false)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return path;
        }

        normalizedDirectorySeparator ??= System.IO.Path.DirectorySeparatorChar;
        var normalizedPath = NormalizePath(path, calculateFullPath: calculateFullPath);

        // A path that is not an existing directory but has an extension is treated as a file and
        // cut to its parent, so "src/app.py" gives "src". A missing folder whose name contains a
        // dot is cut the same way.
        if (!Directory.Exists(normalizedPath) && System.IO.Path.HasExtension(normalizedPath))
        {
            normalizedPath = System.IO.Path.GetDirectoryName(normalizedPath);
        }

        return ChangeDirectorySeparator(normalizedPath, normalizedDirectorySeparator.Value);
    }

    public static string NormalizePath(this string path, char? normalizedDirectorySeparator = null, bool calculateFullPath = false)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return path;
        }

        normalizedDirectorySeparator ??= System.IO.Path.DirectorySeparatorChar;
        // Converting to the platform separator first lets IsPathFullyQualified and GetFullPath
        // read mixed-slash input.
        var newDirectorySeparatorPath = ChangeDirectorySeparator(path, System.IO.Path.DirectorySeparatorChar);
        var isPathFullyQualified = System.IO.Path.IsPathFullyQualified(newDirectorySeparatorPath);
        // GetFullPath resolves "." and ".." against the current directory. The trailing separator
        // is trimmed so folder paths compare equal with or without it.
        var normalizedPath = System.IO.Path.GetFullPath(newDirectorySeparatorPath)
            .TrimEnd(System.IO.Path.DirectorySeparatorChar);

        // A relative input has the current-directory prefix trimmed back off. With cwd /work,
        // "src/../lib/" becomes "/work/lib" and then "lib". "../x" becomes "/x", which is not
        // under /work, so it stays absolute.
        if (!isPathFullyQualified && !calculateFullPath)
        {
            normalizedPath = TrimStartPath(normalizedPath, System.IO.Path.GetFullPath("."), calculateFullPathIfNotTrim: false);
        }

        return ChangeDirectorySeparator(normalizedPath, normalizedDirectorySeparator.Value);
    }

    public static string TrimStartPath(this string path, string startingPath, char? normalizedDirectorySeparator = null, bool calculateFullPathIfNotTrim = false)
    {
        string strippedPath;
        normalizedDirectorySeparator ??= System.IO.Path.DirectorySeparatorChar;

        var normalizedPath = NormalizePath(path, calculateFullPath: true);
        // Both sides are made absolute, and a starting path that looks like a file is reduced to
        // its folder.
        var normalizedStartingPath = NormalizeFolderPath(startingPath, calculateFullPath: true);

        // The prefix must end on a separator boundary. So /work/src trims "/work/src/a.py" to
        // "a.py" but leaves "/work/srcx" whole, and an exact match yields an empty string.
        if (!string.IsNullOrWhiteSpace(normalizedPath)
            && !string.IsNullOrWhiteSpace(normalizedStartingPath)
            && normalizedPath.StartsWith(normalizedStartingPath)
            && (normalizedPath.Length == normalizedStartingPath.Length
                || normalizedPath[normalizedStartingPath.Length] == System.IO.Path.DirectorySeparatorChar
                || normalizedStartingPath.EndsWith(System.IO.Path.DirectorySeparatorChar)))
        {
            strippedPath = normalizedPath[normalizedStartingPath.Length..]
                .TrimStart(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
        }
        else
        {
            // With no match, the path is only normalized, and it is absolute only when
            // calculateFullPathIfNotTrim is set.
            strippedPath = NormalizePath(path,  calculateFullPath: calculateFullPathIfNotTrim);
        }

        return ChangeDirectorySeparator(strippedPath, normalizedDirectorySeparator.Value);
    }

    /// <summary>
    /// Returns a GUID name. An empty extension becomes ".random", and a missing dot is prepended,
    /// so "txt" gives "&lt;guid&gt;.txt".
    /// </summary>
    public static string GenerateRandomFileName(string extension = null)
    {
        if (string.IsNullOrEmpty(extension))
        {
            extension = ".random";
        }

        extension = extension.StartsWith('.') ? extension : $".{extension}";

        return $"{Guid.NewGuid()}{extension}";
    }
}
