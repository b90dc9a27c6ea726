/*
 * Returns the last path segment, splitting on '/' if the path contains one and on '\' otherwise.
 */
namespace Miberia.Snow.Common;

public static class CrossPlatformPath
{
    public static string GetFileName(string path)
    {
        var separator = IsUnixPath(path) ? '/' : '\\';
        return path.Split(separator).Last();
    }

    private static bool IsUnixPath(string path) => path.Contains('/');
}
