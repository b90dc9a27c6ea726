namespace Snowflake.SnowConvert.Cli.Services.Updates;

/// <summary>
/// Installation type for SnowConvert CLI.
/// </summary>
public enum InstallType
{
    /// <summary>
    /// System-level installation under the OS system root (e.g.
    /// <c>C:\Program Files\</c> on Windows, <c>/usr/local</c> on Linux, or
    /// <c>/Applications</c> on macOS). Keeps the legacy in-place update loop.
    /// </summary>
    SystemLevel,

    /// <summary>
    /// User-local installation managed by the release-channel update flow.
    /// Updates download, stage, and finalize through the channel update loop.
    /// </summary>
    UserLocal,

    /// <summary>
    /// The installation type could not be determined.
    /// </summary>
    Unknown
}

/// <summary>
/// Service for detecting CLI installation type and relevant paths.
/// </summary>
public interface IInstallLocationDetector
{
    /// <summary>
    /// Determines if the CLI is installed at the system level.
    /// </summary>
    /// <returns>
    /// SystemLevel when the executable lives under the platform's system root
    /// (handed off without a managed-install check), or UserLocal otherwise.
    /// </returns>
    InstallType GetInstallType();

    /// <summary>
    /// Returns the current user's install base
    /// (<c>{userHomeDir}/.snowflake/SnowConvert/cli/</c>) — the single shared
    /// install root allowed by the release-channel install model.
    /// </summary>
    string GetUserLocalBaseDir();

    /// <summary>
    /// Returns the absolute path of the CLI executable for the current process.
    /// </summary>
    string GetEntryPointPath();
}
