using Snowflake.SnowConvert.Core;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Updates;

/// <summary>
/// Service for checking and managing application updates.
/// </summary>
public interface IApplicationUpdateService
{
    /// <summary>
    /// Checks for available updates.
    /// </summary>
    /// <param name="skipCache">If true, bypass the cache and always check online</param>
    /// <param name="channelOverride">
    /// Optional per-invocation channel override (e.g. <c>--channel master</c>). When
    /// null, the active channel is resolved via <see cref="IChannelResolver"/>
    /// which honors env var &gt; settings &gt; release ordering.
    /// </param>
    /// <param name="cancellationToken">Cancellation signal for the version-catalog HTTP fetches; per-command update checks pass a tight timeout so the pre-command hook cannot stall on a hung network call</param>
    /// <returns>Result containing update info when available, or error details on failure</returns>
    Task<Result<UpdateInfo>> CheckForUpdatesAsync(
        bool skipCache = false,
        Channel? channelOverride = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns whether the user has already seen the update notification for a specific version.
    /// </summary>
    /// <param name="version">The version to check</param>
    /// <returns>True if notification was already shown for this version</returns>
    bool HasNotificationBeenShown(string version);

    /// <summary>
    /// Marks a specific version notification as shown to the user.
    /// </summary>
    /// <param name="version">The version to mark as shown</param>
    void MarkNotificationAsShown(string version);

    /// <summary>
    /// Executes the self-update process: locates installer, downloads, and runs it.
    /// </summary>
    /// <param name="cancellationToken">Cancellation signal for the version-catalog HTTP fetches</param>
    /// <returns>Result containing success state or error message</returns>
    Task<Result> ExecuteSelfUpdateAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Performs the full update flow: checks for updates, handles notification,
    /// and downloads if auto-update is enabled.
    /// </summary>
    /// <param name="noAutoUpdate">If true, force passive notification even if auto-update is enabled</param>
    /// <param name="skipCache">If true, bypass the update cache and check online</param>
    /// <param name="force">If true, run the update even when already on the latest version</param>
    /// <param name="pinnedVersion">
    /// If non-null and non-empty, skip the channel&apos;s latest version lookup and
    /// download archive metadata for this version string verbatim (e.g. <c>3.0.9</c>).
    /// Mutually exclusive with <paramref name="force"/> at the command-handler
    /// level; callers that pass both should treat that as a usage error.
    /// </param>
    /// <param name="channelOverride">Optional per-invocation channel override (e.g. <c>--channel master</c>).</param>
    /// <returns>Result indicating success or failure with error details</returns>
    Task<Result<string>> RunUpdateFlowAsync(
        bool noAutoUpdate,
        bool skipCache,
        bool force = false,
        string? pinnedVersion = null,
        Channel? channelOverride = null);
}
