/*
 * Contract for managing the orchestrator service on Snowflake compute pools: status, logs, resume,
 * stop, upgrade, start and readiness waits. Unlike the worker counterpart, no member takes a
 * service name, so each call identifies its target only through the credentials. Compute-pool
 * operations come from the IComputePoolService base.
 */
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Snowflake.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

public interface IOrchestratorSnowflakeService : IComputePoolService
{
    Task<SpcsServiceStatus> GetStatusAsync(BaseSnowflakeCredentials credentials, CancellationToken cancellationToken = default);

    Task<SpcsOperationResult> GetLogsAsync(BaseSnowflakeCredentials credentials, int lines, CancellationToken cancellationToken = default);

    Task<MaybeError<string>> ResumeAsync(BaseSnowflakeCredentials credentials, CancellationToken cancellationToken = default);

    Task<string?> GetDeployedComputePoolAsync(BaseSnowflakeCredentials credentials, CancellationToken cancellationToken = default);

    /// <summary>
    /// drop is required here, so callers must choose explicitly between keeping and dropping the
    /// service.
    /// </summary>
    Task<MaybeError<string>> StopAsync(BaseSnowflakeCredentials credentials, bool drop, CancellationToken cancellationToken = default);

    /// <summary>
    /// Pool, warehouse and image path are all optional; onUpgradeStarting receives two strings when
    /// an upgrade begins.
    /// </summary>
    Task<SpcsUpgradeResult> UpgradeIfNeededAsync(
        BaseSnowflakeCredentials credentials,
        string? computePoolName = null,
        string? warehouseName = null,
        string? customImagePath = null,
        Action<string, string>? onUpgradeStarting = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The caller supplies both a total timeout and a poll interval, with an optional onProgress
    /// callback fed SpcsServiceReadiness values.
    /// </summary>
    Task<SpcsServiceReadiness> WaitForServiceRunningAsync(
        BaseSnowflakeCredentials credentials,
        TimeSpan timeout,
        TimeSpan pollInterval,
        Action<SpcsServiceReadiness>? onProgress = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Compute pool and warehouse are required here, while image path and worker service name are
    /// optional.
    /// </summary>
    Task<MaybeError<string>> StartServiceIfNeededAsync(
        BaseSnowflakeCredentials credentials,
        string computePoolName,
        string warehouseName,
        string? customImagePath = null,
        string? workerServiceName = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes no timeout, unlike WaitForServiceRunningAsync, so any bound lies inside the
    /// implementation.
    /// </summary>
    Task WaitForReadyAsync(BaseSnowflakeCredentials credentials, CancellationToken cancellationToken = default);

    /// <summary>
    /// Waits up to the default timeout for <c>REF_DATA_MIGRATION_WORKFLOW</c> to
    /// become a reachable table (a live orchestrator creates it on startup).
    /// Best-effort: a missing table or a timeout becomes a warning, never a
    /// command failure. Used to gate per-table <c>migrate</c> only.
    /// </summary>
    Task WaitForWorkflowTableReadyAsync(BaseSnowflakeCredentials credentials, CancellationToken cancellationToken = default);
}
