using Snowflake.SnowConvert.Core;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Platform;

/// <summary>
/// Provides information about the current operating system and platform.
/// </summary>
public interface IPlatformUtils
{
    /// <summary>
    /// Whether the current OS is macOS.
    /// </summary>
    bool IsMacOS();

    /// <summary>
    /// Whether the current OS is Windows.
    /// </summary>
    bool IsWindows();

    /// <summary>
    /// Whether the current OS is Linux.
    /// </summary>
    bool IsLinux();

    /// <summary>
    /// Returns the normalised platform suffix used when resolving SnowConvert
    /// artifacts inside <c>build.json</c> (e.g. <c>win</c>, <c>linux</c>,
    /// <c>osx-arm64</c>, <c>osx-x64</c>). <c>update</c> always targets the newest
    /// published artifact for the resolved channel and selects one that runs on the
    /// current host machine.
    /// </summary>
    string GetUpdateArtifactPlatformPath();

    /// <summary>
    /// Returns the official installer script URL for the requested channel.
    /// When <paramref name="channel"/> is omitted, defaults to
    /// <see cref="Channel.Stable"/>.
    /// </summary>
    string GetUpdateInstallerScriptUrl(Channel? channel = Channel.Stable);

    /// <summary>
    /// Returns an OS-appropriate shell command that downloads and executes the
    /// requested channel's installer script. When <paramref name="channel"/>
    /// is omitted, defaults to <see cref="Channel.Stable"/>.
    /// </summary>
    string GetUpdateInstallerCommand(Channel? channel = Channel.Stable);

    /// <summary>
    /// Backward-compatible alias for <see cref="GetUpdateInstallerCommand"/>.
    /// </summary>
    string GetCommonInstallerExamples();
}
