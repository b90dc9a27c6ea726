/*
 * Reports the current OS and process architecture and builds the strings the update flow needs
 * from them: artifact folder names, installer script URLs and a one-line install command. The
 * update storage resolver turns a channel into a storage segment, which selects the script URL,
 * and into a flag saying whether the command must set SCAI_CHANNEL. Windows gets the PowerShell
 * script and command forms, and every other OS gets the shell-script forms.
 */
using System.Runtime.InteropServices;
using Snowflake.SnowConvert.Cli.Services.Updates;
using Snowflake.SnowConvert.Core;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Platform;

public class PlatformUtils : IPlatformUtils
{
    private const string ScaiStorageBaseUrl = "https://updates.example/storage";

    public string GetUpdateInstallerScriptUrl(Channel? channel = Channel.Stable)
    {
        var resolved = UpdateChannelStorageResolver.Resolve(channel);
        return BuildUpdateInstallerScriptUrl(resolved.StorageSegment);
    }

    public bool IsMacOS()
    {
        return OperatingSystem.IsMacOS();
    }

    public bool IsWindows()
    {
        return OperatingSystem.IsWindows();
    }

    public bool IsLinux()
    {
        return OperatingSystem.IsLinux();
    }

    public string GetUpdateArtifactPlatformPath()
    {
        var architecture = RuntimeInformation.ProcessArchitecture;

        if (IsMacOS())
        {
            // Any architecture other than Arm64 maps to the x64 name, so macOS on Arm64 gives
            // darwin_arm64 and on x64 gives darwin_x64.
            return architecture == Architecture.Arm64 ? "darwin_arm64" : "darwin_x64";
        }

        if (IsLinux())
        {
            return architecture == Architecture.Arm64 ? "linux_arm64" : "linux_x64";
        }

        // Reached for any OS that is neither macOS nor Linux; Windows on x64 yields plain
        // "windows" with no suffix.
        return architecture == Architecture.Arm64 ? "windows_arm64" : "windows";
    }

    /**
     * Returns the update install script command (not the update engine itself) for the
     * current platform, set up for the given channel.
     */
    public string GetUpdateInstallerCommand(Channel? channel = Channel.Stable)
    {
        // Resolved here only for the environment flag and channel name;
        // GetUpdateInstallerScriptUrl resolves the same channel again for the storage segment.
        var resolved = UpdateChannelStorageResolver.Resolve(channel);
        var scriptUrl = GetUpdateInstallerScriptUrl(channel);

        if (IsWindows())
        {
            // PowerShell sets the variable in the session before irm downloads the script and iex
            // runs it.
            var channelPrefix = resolved.ShouldSetEnvironmentVariable
                ? $"$env:SCAI_CHANNEL = \"{resolved.Channel.ToCanonicalString()}\"; "
                : string.Empty;
            return $"{channelPrefix}irm {scriptUrl} | iex";
        }

        // Prefixing the assignment to sh passes SCAI_CHANNEL only to the script's shell, not to
        // curl.
        var shellEnv = resolved.ShouldSetEnvironmentVariable
            ? $"SCAI_CHANNEL={resolved.Channel.ToCanonicalString()} sh"
            : "sh";
        return $"curl -fsSL {scriptUrl} | {shellEnv}";
    }

    public string GetCommonInstallerExamples()
    {
        if (IsWindows())
        {
            return ".msi installer, winget";
        }

        if (IsMacOS())
        {
            return "Homebrew, .pkg installer";
        }

        // Default for any OS not matched above.
        return ".deb, .rpm, your package manager";
    }

    private string BuildUpdateInstallerScriptUrl(string storageSegment)
    {
        if (IsWindows())
        {
            return $"{ScaiStorageBaseUrl}/windows/{storageSegment}/cli/install.ps1";
        }

        // macOS also lands here and gets the linux path and the install.sh script.
        return $"{ScaiStorageBaseUrl}/linux/{storageSegment}/cli/install.sh";
    }
}
