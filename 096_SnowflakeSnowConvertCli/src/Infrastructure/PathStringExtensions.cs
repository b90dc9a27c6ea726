namespace Snowflake.SnowConvert.Cli.Infrastructure;

/// <summary>
/// Path spelling helpers for strings that hold relative or absolute file paths.
/// </summary>
public static class PathStringExtensions
{
    /// <summary>
    /// The same path with forward slashes as separators (registry and project paths are stored
    /// that way whatever the operating system).
    /// </summary>
    public static string ToPosixPath(this string path) => path.Replace('\\', '/');
}
