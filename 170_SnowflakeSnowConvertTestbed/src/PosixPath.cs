/*
 * Extension that gives a relative path with forward slashes whatever the platform separator, using
 * the injected IPath abstraction.
 */
using System.IO.Abstractions;

namespace Snowflake.SnowConvert.Testbed;

internal static class PosixPath
{
    internal static string RelativeTo(this IPath fileSystemPath, string root, string path) =>
        fileSystemPath
            .GetRelativePath(root, path)
            .Replace(fileSystemPath.DirectorySeparatorChar, '/')
            .Replace(fileSystemPath.AltDirectorySeparatorChar, '/');
}
