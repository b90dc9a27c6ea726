using System.Diagnostics;
using System.Globalization;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Infrastructure.Platform;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Cli.Infrastructure;

public static class FileSystemUtils
{
    private const string FileTimestampFormat = "yyyyMMdd.HHmmss";

    /// <summary>
    /// Uses UTC with the invariant culture, so names sort by time and match across locales, for
    /// example 20240131.235959.
    /// </summary>
    public static string GetFileTimestamp() =>
    DateTime.UtcNow.ToString(FileTimestampFormat, CultureInfo.InvariantCulture);

    public static void TryCleanupEngineOutput(string projectRoot, ILogger logger) =>
        EngineOutputCleanup.TryCleanup(projectRoot, logger);

    /// <summary>
    /// Opens <paramref name="path"/> in the OS file manager, without awaiting the handoff.
    /// </summary>
    /// <param name="path">An existing directory to open.</param>
    /// <param name="error">The failure to report when this returns <c>false</c>; otherwise <c>null</c>.</param>
    /// <returns>
    /// <c>true</c> when the file manager was started; <c>false</c> when it could not be launched
    /// (a missing command, a disabled shell, or no GUI session). The outcome is decided when
    /// <c>Process.Start</c> returns: the caller reports it immediately and the file manager itself
    /// is never awaited.
    /// </returns>
    public static bool TryOpenDirectory(string path, out Exception? error)
    {
        error = null;
        try
        {
            // The caller owns neither the process nor its exit, so it is released on return.
            Process.Start(BuildOpenDirectoryStartInfo(path))?.Dispose();
            return true;
        }
        catch (Exception ex)
        {
            error = ex;
            return false;
        }
    }

    /// <summary>
    /// The platform file manager command for <paramref name="path"/>, passed as an argument so the
    /// path is never parsed by a shell.
    /// </summary>
    internal static ProcessStartInfo BuildOpenDirectoryStartInfo(string path) =>
        BuildOpenDirectoryStartInfo(path, new PlatformUtils());

    /// <summary>
    /// Any platform that is neither Windows nor macOS falls back to xdg-open.
    /// </summary>
    internal static ProcessStartInfo BuildOpenDirectoryStartInfo(
        string path,
        IPlatformUtils platform) =>
        new()
        {
            FileName = platform.IsWindows() ? "explorer"
                : platform.IsMacOS() ? "open"
                : "xdg-open",
            UseShellExecute = false,
            ArgumentList = { path }
        };
}
