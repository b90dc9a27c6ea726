/*
 * Bridges job code to Snowflake: each method takes credentials, resolves the database operations
 * for them through the base class's ResolveOpsAsync, and forwards to the worker SPCS service, the
 * source-access setup or the orchestrator found on those operations. Methods that act on one named
 * service go through ResolveWorkerAsync, which sets the service name on the Worker before any call
 * is made on it. WaitForReadyAsync and ListDeployedWorkersAsync use the Worker without setting a
 * name. The class keeps no fields of its own, so any reuse of operations between calls is decided
 * by the base class.
 */
#nullable enable

using System.Collections.Concurrent;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Databases.Snowflake.Models;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Coordinates Snowflake source access and the SNOWCONVERT_WORKER SPCS service lifecycle.
///
/// Shares the connect/status/logs/resume surface via <see cref="SnowflakeServiceBase"/>;
/// adds the upgrade/start machinery and source-access coordination, both specific to
/// worker-mode workflows.
/// </summary>
public sealed class WorkerSnowflakeService : SnowflakeServiceBase, IWorkerSnowflakeService, IComputePoolService
{
    /// <summary>
    /// The factory goes to the base class, which builds the operations objects that ResolveOpsAsync
    /// returns.
    /// </summary>
    public WorkerSnowflakeService(IDatabaseOperationsFactory factory) : base(factory)
    {
    }

    /// <summary>
    /// Tells the base class which SPCS service its shared status/logs/resume members act on: the
    /// worker service of the resolved operations.
    /// </summary>
    protected override ISpcsService ResolveSpcs(ITargetDatabaseOperations ops) => ops.Worker;

    /// <summary>
    /// Every service-scoped method below goes through here, so the name is reapplied on each call
    /// before the worker is used. Without the ConfigureServiceName step, the Worker would keep
    /// whatever name it already had and act on that service instead.
    /// </summary>
    private async Task<ISnowflakeWorkerService> ResolveWorkerAsync(
        BaseSnowflakeCredentials credentials,
        string serviceName,
        CancellationToken cancellationToken)
    {
        var ops = await ResolveOpsAsync(credentials, cancellationToken);

        ops.Worker.ConfigureServiceName(serviceName);

        return ops.Worker;
    }

    /// <inheritdoc cref="IWorkerSnowflakeService.GetStatusAsync"/>
    public async Task<SpcsServiceStatus> GetStatusAsync(
        BaseSnowflakeCredentials credentials,
        string serviceName,
        CancellationToken cancellationToken = default)
    {
        var ops = await ResolveWorkerAsync(credentials, serviceName, cancellationToken);
        // Status is read through the ISpcsService view of the worker, so that interface's
        // GetServiceStatusAsync is the member called.
        return await ((ISpcsService)ops).GetServiceStatusAsync();
    }

    /// <inheritdoc cref="IWorkerSnowflakeService.GetLogsAsync"/>
    public async Task<SpcsOperationResult> GetLogsAsync(
        BaseSnowflakeCredentials credentials,
        string serviceName,
        int lines,
        CancellationToken cancellationToken = default)
    {
        var ops = await ResolveWorkerAsync(credentials, serviceName, cancellationToken);
        // lines is passed through unchanged; no range check is made here.
        return await ops.GetServiceLogsAsync(lines);
    }

    /// <inheritdoc cref="IWorkerSnowflakeService.ResumeAsync"/>
    public async Task<MaybeError<string>> ResumeAsync(
        BaseSnowflakeCredentials credentials,
        string serviceName,
        CancellationToken cancellationToken = default)
    {
        var ops = await ResolveWorkerAsync(credentials, serviceName, cancellationToken);
        // The cancellation token only covers resolving the operations; ResumeService itself is
        // called without it.
        return await ops.ResumeService();
    }

    /// <inheritdoc cref="IWorkerSnowflakeService.GetDeployedComputePoolAsync"/>
    public async Task<string?> GetDeployedComputePoolAsync(
        BaseSnowflakeCredentials credentials,
        string serviceName,
        CancellationToken cancellationToken = default)
    {
        var ops = await ResolveWorkerAsync(credentials, serviceName, cancellationToken);
        // The nullable pool name is returned as the worker gives it, with no fallback value.
        return await ops.GetDeployedComputePoolAsync();
    }

    /// <inheritdoc cref="IWorkerSnowflakeService.GetDeployedSpecAsync"/>
    public async Task<string> GetDeployedSpecAsync(
        BaseSnowflakeCredentials credentials,
        string serviceName,
        CancellationToken cancellationToken = default)
    {
        var ops = await ResolveWorkerAsync(credentials, serviceName, cancellationToken);
        return await ops.GetDeployedSpecAsync();
    }

    /// <inheritdoc cref="IWorkerSnowflakeService.UpgradeIfNeededAsync"/>
    public async Task<SpcsUpgradeResult> UpgradeIfNeededAsync(
        BaseSnowflakeCredentials credentials,
        string serviceName,
        string? computePoolName = null,
        string? warehouseName = null,
        string? customImagePath = null,
        Action<string, string>? onUpgradeStarting = null,
        CancellationToken cancellationToken = default)
    {
        var ops = await ResolveWorkerAsync(credentials, serviceName, cancellationToken);
        // The optional pool, warehouse and image values and the two-string callback for an upgrade
        // starting are forwarded unchanged. As with the other lifecycle calls, cancellation stops
        // only the resolution step.
        return await ops
            .UpgradeIfNeededAsync(computePoolName, warehouseName, customImagePath, onUpgradeStarting);
    }

    /// <inheritdoc cref="IWorkerSnowflakeService.WaitForServiceRunningAsync"/>
    public async Task<SpcsServiceReadiness> WaitForServiceRunningAsync(
        BaseSnowflakeCredentials credentials,
        string serviceName,
        TimeSpan timeout,
        TimeSpan pollInterval,
        Action<SpcsServiceReadiness>? onProgress = null,
        CancellationToken cancellationToken = default)
    {
        var ops = await ResolveWorkerAsync(credentials, serviceName, cancellationToken);
        // Unlike the lifecycle calls, this one passes the token on to the wait as well, so
        // cancelling can end the wait itself and not just the resolution.
        return await ops.WaitForServiceRunningAsync(timeout, pollInterval, onProgress, cancellationToken);
    }

    /// <inheritdoc cref="IWorkerSnowflakeService.StopAsync"/>
    public async Task<MaybeError<string>> StopAsync(
        BaseSnowflakeCredentials credentials,
        string serviceName,
        bool drop,
        CancellationToken cancellationToken = default)
    {
        var ops = await ResolveWorkerAsync(credentials, serviceName, cancellationToken);
        // drop is handed straight to StopService, which decides what happens beyond stopping the
        // service.
        return await ops.StopService(drop);
    }

    /// <inheritdoc cref="IWorkerSnowflakeService.StartServiceIfNeededAsync"/>
    public async Task<MaybeError<string>> StartServiceIfNeededAsync(
        BaseSnowflakeCredentials credentials,
        string serviceName,
        string computePoolName,
        string warehouseName,
        string? customImagePath = null,
        CancellationToken cancellationToken = default)
    {
        var ops = await ResolveWorkerAsync(credentials, serviceName, cancellationToken);
        // This overload starts the service without source parameters or external access
        // integrations. The overload below also passes those, plus an optional affinity.
        return await ops.StartServiceIfNeededAsync(computePoolName, warehouseName, customImagePath);
    }

    /// <inheritdoc cref="IWorkerSnowflakeService.StartServiceIfNeededAsync(Snowflake.SnowConvert.Jobs.Services.Credentials.Models.BaseSnowflakeCredentials, string, string, string, Snowflake.SnowConvert.Databases.Snowflake.Models.SourceServiceParams, System.Collections.Generic.IReadOnlyList{string}, string?, string?, System.Threading.CancellationToken)"/>
    public async Task<MaybeError<string>> StartServiceIfNeededAsync(
        BaseSnowflakeCredentials credentials,
        string serviceName,
        string computePoolName,
        string warehouseName,
        SourceServiceParams sourceParams,
        IReadOnlyList<string> externalAccessIntegrations,
        string? customImagePath = null,
        string? affinity = null,
        CancellationToken cancellationToken = default)
    {
        var ops = await ResolveWorkerAsync(credentials, serviceName, cancellationToken);
        // Arguments are forwarded in order. A null image path or affinity is passed on as null
        // rather than replaced with a default.
        return await ops.StartServiceIfNeededAsync(
            computePoolName,
            warehouseName,
            sourceParams,
            externalAccessIntegrations,
            customImagePath,
            affinity);
    }

    /// <summary>
    /// No service name is configured here. The request goes to the source-access setup of the
    /// resolved operations, and skipEgress and the token are passed through unchanged.
    /// </summary>
    public async Task<SourceAccessResult> EnsureSourceAccessAsync(
        BaseSnowflakeCredentials credentials,
        SourceAccessRequest request,
        bool skipEgress,
        CancellationToken cancellationToken = default)
    {
        var ops = await ResolveOpsAsync(credentials, cancellationToken);
        return await ops.SourceAccessSetup.EnsureSourceAccessAsync(request, skipEgress, cancellationToken);
    }

    /// <inheritdoc cref="IWorkerSnowflakeService.WaitForReadyAsync"/>
    public async Task WaitForReadyAsync(BaseSnowflakeCredentials credentials, CancellationToken cancellationToken = default)
    {
        var ops = await ResolveOpsAsync(credentials, cancellationToken);
        // The Worker is awaited without a service name being set first, and the token reaches the
        // wait.
        await ops.Worker.WaitUntilReadyAsync(cancellationToken);
    }

    /// <inheritdoc cref="IWorkerSnowflakeService.IsOrchestratorNotSetUpAsync"/>
    public async Task<bool> IsOrchestratorNotSetUpAsync(
        BaseSnowflakeCredentials credentials,
        CancellationToken cancellationToken = default)
    {
        var ops = await ResolveOpsAsync(credentials, cancellationToken);
        // Queries the orchestrator of the resolved operations, not the worker. A true result means
        // it is not set up.
        return await ops.Orchestrator.IsNotSetUpAsync(cancellationToken);
    }

    /// <inheritdoc cref="IWorkerSnowflakeService.ListDeployedWorkersAsync"/>
    public async Task<IReadOnlyList<DeployedSpcsService>> ListDeployedWorkersAsync(
        BaseSnowflakeCredentials credentials,
        CancellationToken cancellationToken = default)
    {
        var ops = await ResolveOpsAsync(credentials, cancellationToken);
        // Unlike the service-scoped calls, no name is configured before listing; the token covers
        // only resolution.
        return await ops.Worker.ListDeployedServicesAsync();
    }
}
