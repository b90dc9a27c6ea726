using Snowflake.SnowConvert.Cli.Services.Updates;
using Snowflake.SnowConvert.Core;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// Writer for application update notifications.
/// </summary>
public interface IUpdateNotificationWriter
{
    /// <summary>
    /// Writes a notification about an available update.
    /// </summary>
    /// <param name="updateInfo">Information about the available update</param>
    /// <param name="currentVersion">Current CLI version</param>
    void WriteUpdateNotification(UpdateInfo updateInfo, string currentVersion);

    /// <summary>
    /// Writes progress message during update download and installation.
    /// </summary>
    /// <param name="updateInfo">Information about the update being downloaded</param>
    /// <param name="currentVersion">Current CLI version</param>
    /// <param name="isAuto">Whether this is an automatic update (true) or manual (false)</param>
    void WriteUpdateProgress(UpdateInfo updateInfo, string currentVersion, bool isAuto);

    /// <summary>
    /// Writes success message after update completes.
    /// </summary>
    /// <param name="newVersion">The new version that was installed</param>
    void WriteUpdateSuccess(string newVersion);

    /// <summary>
    /// Writes error message when update fails.
    /// </summary>
    /// <param name="errorMessage">Error description</param>
    void WriteUpdateFailure(string errorMessage);

    /// <summary>
    /// Writes combined notification for passive command: update available + optionally "set autoUpdate false".
    /// </summary>
    /// <param name="updateInfo">Information about the available update</param>
    /// <param name="currentVersion">Current CLI version</param>
    /// <param name="autoUpdateDisabled">Whether auto-update is currently disabled (via settings or env var)</param>
    void WritePassiveNotification(UpdateInfo updateInfo, string currentVersion, bool autoUpdateDisabled);

    /// <summary>
    /// Writes a warning that an auto-update was dispatched but deferred to the
    /// next run because a SnowConvert command is currently running.
    /// </summary>
    /// <param name="currentVersion">Currently running SnowConvert version.</param>
    /// <param name="latestVersion">Newer SnowConvert version waiting to be installed.</param>
    /// <param name="cause">Whether SnowConvert was running or an install was in progress.</param>
    void WriteAutoUpdateDeferred(
        string currentVersion,
        string latestVersion,
        AutoUpdateDeferralCause cause,
        int? blockingProcessId);

    /// <summary>
    /// Writes a message when the user explicitly asks to update but is already on the newest version.
    /// </summary>
    void WriteAlreadyUpToDate(string currentVersion);

    /// <summary>
    /// Writes a message when the user requested the version that is already installed.
    /// </summary>
    void WriteAlreadyOnVersion(string version);

    /// <summary>
    /// Writes a warning that the user is explicitly moving backwards to an older version
    /// (downgrade via <c>--version</c>). Emitted before the download/swap starts.
    /// Suppressed for JSON output.
    /// </summary>
    void WriteDowngradeNotice(string currentVersion, string targetVersion);

    /// <summary>
    /// Writes the list of versions currently installed under the install root
    /// (one per line), with markers for the running version and what would be
    /// selected by a bare <c>update</c>. Used by bare <c>update --list</c>.
    /// </summary>
    void WriteInstalledVersions(IReadOnlyList<LocalVersion> versions);

    /// <summary>
    /// Writes the message shown when there are no installed local versions for the
    /// active install type and base directory.
    /// </summary>
    void WriteNoVersionsInstalled();

    /// <summary>
    /// Writes the noop hint when the user runs an update command for a
    /// system-level (binary-bundle) install. SnowConvert can be updated by
    /// rerunning the platform installer script or by running
    /// <c>update remote --version &lt;ver&gt; --i-know-what-i-am-doing</c> with a
    /// system-level-supporting release; this message points at the script
    /// path and at the optional bleeding-edge path.
    /// </summary>
    void WriteSystemLevelVersionInfo(string currentVersion);

    /// <summary>
    /// Writes the install root path (e.g. <c>~/.snowconvert/</c>) immediately
    /// above the version list in bare <c>update --list</c>. To honor the prime
    /// rule that write commands print one line per touched item, the listing
    /// header belongs to the writer rather than to the command handler.
    /// </summary>
    void WriteInstallRootHeader(string baseDir);

    /// <summary>
    /// Writes the result of a successful <c>update remove &lt;version&gt;</c>:
    /// the targeted version directory has been deleted and its sidecar removed.
    /// Reports the bytes freed so users see the effect of the command.
    /// </summary>
    void WriteVersionRemoved(string version, long freedBytes);

    /// <summary>
    /// Writes the result of a user cancelling the interactive
    /// <c>update remove &lt;version&gt;</c> at the confirmation prompt.
    /// </summary>
    void WriteVersionRemoveAborted(string version);

    /// <summary>
    /// Writes the cross-channel local-match hint emitted by
    /// <c>update &lt;version&gt;</c> / <c>update --version &lt;version&gt;</c>
    /// when the requested version is not installed on the resolved channel but
    /// <paramref name="foundArtifact"/> is installed locally. <paramref name="foundOnChannel"/>
    /// is the channel that the installed artifact resolved to.
    /// </summary>
    void WriteCrossChannelHint(
        string requestedVersion,
        string foundArtifact,
        Channel currentChannel,
        Channel foundOnChannel);

    /// <summary>
    /// Writes a header followed by the version list fetched from the remote
    /// channel index. Used by <c>update remote</c> so users can list available
    /// builds from the host (not just what is cached locally). Empty
    /// <paramref name="versions"/> surfaces as a friendly
    /// "no versions found" line rather than an empty block.
    /// </summary>
    void WriteRemoteVersions(string channelDisplay, IReadOnlyList<string> versions);

    /// <summary>
    /// Writes a non-fatal warning when the remote channel index cannot be
    /// loaded (host unreachable, malformed JSON, missing catalog, etc.).
    /// Used by <c>update remote</c> so the command degrades gracefully
    /// instead of returning a non-zero exit code.
    /// </summary>
    void WriteRemoteIndexUnavailable(string channelDisplay);
}
