using Snowflake.SnowConvert.Databases.Snowflake.Models;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Generic Snowpark Container Service lifecycle interface. Covers the operations
/// that are common to every SCS service in SnowConvert: starting/stopping the
/// service, resuming its compute pool, and reading status/logs.
/// </summary>
public interface ISpcsService : IOperationsContext
{
    /// <summary>
    /// Starts the SPCS service or resumes the service/compute pool only if needed.
    /// Returns information about the operation performed.
    /// </summary>
    /// <param name="computePoolName">Name of the Snowpark Container Services compute pool</param>
    /// <param name="warehouseName">Name of the Snowflake warehouse</param>
    /// <param name="customImagePath">Optional custom image path for validation service</param>
    Task<MaybeError<string>> StartServiceIfNeededAsync(string computePoolName, string warehouseName, string? customImagePath = null);

    /// <summary>
    /// Starts the SPCS service or resumes the service/compute pool only if needed,
    /// using source-specific parameters for container configuration.
    ///
    /// Source-access network-rule + external-access-integration handling
    /// moved to <see cref="ISourceAccessSetup"/> (called from
    /// <c>EnsureWorkspaceReadyAsync</c> ahead of <see cref="WaitForServiceRunningAsync"/>).
    /// Keep this method focused on service lifecycle only.
    /// </summary>
    /// <param name="computePoolName">Name of the Snowpark Container Services compute pool</param>
    /// <param name="warehouseName">Name of the Snowflake warehouse</param>
    /// <param name="sourceParams">Source-specific parameters (environment variables and secret mappings)</param>
    /// <param name="externalAccessIntegrations">
    /// External access integration names the service may attach. Pass an
    /// empty list when the caller has already configured the service's
    /// network state through another path (e.g. BuildCoordinator runs it
    /// in express mode where the network rule is baked into the service
    /// image and no egress is desired).
    /// </param>
    /// <param name="customImagePath">Optional custom image path for validation service</param>
    /// <param name="affinity">
    /// Optional affinity/partition value passed to <c>SYSTEM$USE_*_POOL</c> for warm-cache
    /// routing. Use the customer UUID for <em>stable</em> workloads (orchestrator,
    /// validation) where conversion workflows must co-locate on the same holder.
    /// Leave null for <em>bursty</em> workloads (data migration worker) — passing a shared UUID
    /// there routes concurrent workflows to the same holder, hits the platform max-nodes
    /// cap, and silently squeezes later workflows out of available capacity.
    /// </param>
    Task<MaybeError<string>> StartServiceIfNeededAsync(
        string computePoolName,
        string warehouseName,
        SourceServiceParams sourceParams,
        IReadOnlyList<string> externalAccessIntegrations,
        string? customImagePath = null,
        string? affinity = null);

    /// <summary>
    /// Resumes the deployed service (re-deploying deleted containers if needed).
    /// Throws if no deployed service exists. The returned value
    /// contains a status sub-line for the UI.
    /// </summary>
    Task<MaybeError<string>> ResumeService();

    /// <summary>
    /// Checks if a compute pool is currently in a suspended state.
    /// </summary>
    /// <param name="computePoolName">Name of the compute pool to check</param>
    /// <returns>True if the compute pool is suspended, false otherwise</returns>
    Task<bool> IsComputePoolSuspendedAsync(string computePoolName);

    /// <summary>
    /// Returns whether the compute pool has <c>AUTO_RESUME = TRUE</c> set.
    /// </summary>
    Task<bool> IsComputePoolAutoResumeAsync(string computePoolName);

    /// <summary>
    /// Resumes a suspended compute pool.
    /// </summary>
    /// <param name="computePoolName">Name of the compute pool to resume</param>
    Task<MaybeError<string>> ResumeComputePoolAsync(string computePoolName);

    /// <summary>
    /// Gets the currently deployed compute pool name.
    /// </summary>
    /// <returns>The compute pool name, or null if no service is deployed.</returns>
    Task<string?> GetDeployedComputePoolAsync();

    /// <summary>
    /// Stops the SPCS service, with optional DROP for complete removal.
    /// </summary>
    /// <param name="drop">True to use DROP (complete removal), false to use SUSPEND (temporary stop)</param>
    Task<MaybeError<string>> StopService(bool drop);

    /// <summary>
    /// Retrieves the current status of the SPCS service.
    /// </summary>
    Task<SpcsServiceStatus> GetServiceStatusAsync();

    /// <summary>
    /// Retrieves logs from the SPCS service.
    /// </summary>
    Task<SpcsOperationResult> GetServiceLogsAsync(int lines = 100);

    /// <summary>
    /// Bounces the service if its running image differs from what this client would
    /// deploy, so customer artifacts pull the current version. No-op (<c>updated = false</c>)
    /// when nothing is deployed, the spec can't be read, the image already matches, or the
    /// service is absent. Throws if a required bounce fails.
    /// </summary>
    Task<SpcsUpgradeResult> UpgradeIfNeededAsync(
        string? computePoolName = null,
        string? warehouseName = null,
        string? customImagePath = null,
        Action<string, string>? onUpgradeStarting = null);

    /// <summary>
    /// Polls the service until it reaches a terminal state — running, failed,
    /// or pending-timeout. Each tick reports a snapshot via
    /// <paramref name="onProgress"/> so the caller can render fine-grained UI
    /// (per-container readiness ticks, the headline banner, etc.) without
    /// waiting for the verb to finish. Throws on timeout, on
    /// <see cref="SpcsServiceReadiness.Running"/>-with-failed-containers, and
    /// on <see cref="SpcsServiceReadiness.PendingTimeout"/> — terminal failure
    /// states are surfaces the caller can't recover from.
    /// </summary>
    /// <param name="timeout">Maximum time to wait for the service to reach a terminal state.</param>
    /// <param name="pollInterval">Time between polls. The first poll runs immediately so a fast-starting service surfaces without waiting.</param>
    /// <param name="onProgress">Per-tick progress callback. Receives the same snapshot the verb acts on, so the caller's UI stays in lockstep with the decision logic.</param>
    /// <param name="cancellationToken">Caller-driven cancellation. Throws <see cref="OperationCanceledException"/>.</param>
    Task<SpcsServiceReadiness> WaitForServiceRunningAsync(
        TimeSpan timeout,
        TimeSpan pollInterval,
        Action<SpcsServiceReadiness>? onProgress = null,
        CancellationToken cancellationToken = default);
}
