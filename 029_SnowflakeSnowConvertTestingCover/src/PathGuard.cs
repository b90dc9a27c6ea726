// Added: the first commit uses this helper (the alignment orchestrator, the registry and source-node readers,
// the report writer and the artifact store) but does not hold it; written from its callers.
using System;
using System.IO;

namespace Snowflake.SnowConvert.Testing.Coverage;

/// <summary>Keeps paths that come from recorded data (registry entries, mappings) inside the project root.</summary>
internal static class PathGuard
{
    /// <summary>How paths compare on this machine: Windows and macOS file systems ignore case.</summary>
    public static StringComparison Comparison =>
        OperatingSystem.IsWindows() || OperatingSystem.IsMacOS() ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

    /// <summary>
    /// True when <paramref name="path"/>, resolved to a full path (so ".." segments are applied), is
    /// <paramref name="directory"/> itself or lies below it.
    /// </summary>
    public static bool IsWithinDirectory(string path, string directory)
    {
        if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(directory))
            return false;
        var root = Path.TrimEndingDirectorySeparator(Path.GetFullPath(directory));
        var full = Path.TrimEndingDirectorySeparator(Path.GetFullPath(path));
        return full.Equals(root, Comparison)
            || full.StartsWith(root + Path.DirectorySeparatorChar, Comparison);
    }
}
