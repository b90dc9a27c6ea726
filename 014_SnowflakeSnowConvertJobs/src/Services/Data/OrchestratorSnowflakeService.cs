/*
 * Forwards orchestrator control calls for Snowflake SPCS: every public method turns the given
 * credentials into target-side operations through the base class's ResolveOpsAsync, then makes one
 * call and returns its result unchanged. Most calls go to the orchestrator half of those
 * operations. The readiness wait goes to the worker half, and the workflow-table wait goes to the
 * cloud data migration part. The class keeps no state of its own beyond the factory held by the
 * base, and each method asks it for operations again.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Databases.Snowflake.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Orchestrator-side SPCS operations (status, logs, control of the orchestrator service).
/// </summary>
public sealed class OrchestratorSnowflakeService
    : SnowflakeServiceBase, IOrchestratorSnowflakeService, IComputePoolService
{
    /// <summary>
    /// The factory is handed to the base class, which uses it in ResolveOpsAsync to build target
    /// operations from each call's credentials.
    /// </summary>
    public OrchestratorSnowflakeService(IDatabaseOperationsFactory factory)
        : base(factory) { }

    /// <summary>
    /// Points the inherited compute-pool checks and resume at the orchestrator half, so
    /// IsComputePoolSuspendedAsync and the others go through the same side as most methods below.
    /// </summary>
    protected override ISpcsService ResolveSpcs(ITargetDatabaseOperations ops) =>
        ops.Orchestrator;

    public async System.Threading.Tasks.Task<SpcsServiceStatus> GetStatusAsync(
        BaseSnowflakeCredentials credentials,
        System.Threading.CancellationToken cancellationToken = default
    )
    {
        // The cancellation token is used only while resolving the operations; it is not handed to
        // the status call.
        ITargetDatabaseOperations ops = await ResolveOpsAsync(credentials, cancellationToken);
        return await ops.Orchestrator.GetServiceStatusAsync();
    }

    public async System.Threading.Tasks.Task<SpcsOperationResult> GetLogsAsync(
        BaseSnowflakeCredentials credentials,
        int lines,
        System.Threading.CancellationToken cancellationToken = default
    )
    {
        ITargetDatabaseOperations ops = await ResolveOpsAsync(credentials, cancellationToken);
        // The line count is forwarded without any check, so any limit on it is left to the
        // orchestrator's own log call.
        return await ops.Orchestrator.GetServiceLogsAsync(lines);
    }

    public async System.Threading.Tasks.Task<MaybeError<string>> ResumeAsync(
        BaseSnowflakeCredentials credentials,
        System.Threading.CancellationToken cancellationToken = default
    )
    {
        ITargetDatabaseOperations ops = await ResolveOpsAsync(credentials, cancellationToken);
        return await ops.Orchestrator.ResumeService();
    }

    public async System.Threading.Tasks.Task<string> GetDeployedComputePoolAsync(
        BaseSnowflakeCredentials credentials,
        System.Threading.CancellationToken cancellationToken = default
    )
    {
        ITargetDatabaseOperations ops = await ResolveOpsAsync(credentials, cancellationToken);
        return await ops.Orchestrator.GetDeployedComputePoolAsync();
    }

    public async System.Threading.Tasks.Task<MaybeError<string>> StopAsync(
        BaseSnowflakeCredentials credentials,
        bool drop,
        System.Threading.CancellationToken cancellationToken = default
    )
    {
        ITargetDatabaseOperations ops = await ResolveOpsAsync(credentials, cancellationToken);
        // The drop flag passes through as given; this method adds nothing of its own for either
        // value.
        return await ops.Orchestrator.StopService(drop);
    }

    public async System.Threading.Tasks.Task<SpcsUpgradeResult?> UpgradeIfNeededAsync(
        BaseSnowflakeCredentials credentials,
        string? computePoolName = null,
        string? warehouseName = null,
        string? customImagePath = null,
        System.Action<string, string>? onUpgradeStarting = null,
        System.Threading.CancellationToken cancellationToken = default
    )
    {
        ITargetDatabaseOperations ops = await ResolveOpsAsync(credentials, cancellationToken);
        // Every optional argument, including a null callback, is forwarded as is, and the token
        // goes no further than resolution.
        return await ops.Orchestrator.UpgradeIfNeededAsync(
            computePoolName,
            warehouseName,
            customImagePath,
            onUpgradeStarting
        );
    }

    public async System.Threading.Tasks.Task<SpcsServiceReadiness> WaitForServiceRunningAsync(
        BaseSnowflakeCredentials credentials,
        System.TimeSpan timeout,
        System.TimeSpan pollInterval,
        System.Action<SpcsServiceReadiness>? onProgress = null,
        System.Threading.CancellationToken cancellationToken = default
    )
    {
        ITargetDatabaseOperations ops = await ResolveOpsAsync(credentials, cancellationToken);
        // Unlike most calls here, the token is forwarded, so a caller can cancel the wait itself
        // as well as the resolution.
        return await ops.Orchestrator.WaitForServiceRunningAsync(
            timeout,
            pollInterval,
            onProgress,
            cancellationToken
        );
    }

    public async System.Threading.Tasks.Task<MaybeError<string>> StartServiceIfNeededAsync(
        BaseSnowflakeCredentials credentials,
        string computePoolName,
        string warehouseName,
        string? customImagePath = null,
        string? workerServiceName = null,
        System.Threading.CancellationToken cancellationToken = default
    )
    {
        // The worker service name goes to the instance that actually creates and discovers the
        // worker, i.e. the orchestrator.
        ITargetDatabaseOperations ops = await ResolveOpsAsync(credentials, cancellationToken);
        // Set on the same ops object that performs the start, and before it, so the start call can
        // see the name; a null name is passed through too.
        ops.Orchestrator.ConfigureWorkerServiceName(workerServiceName);
        return await ops.Orchestrator.StartServiceIfNeededAsync(
            computePoolName,
            warehouseName,
            customImagePath
        );
    }

    public async System.Threading.Tasks.Task WaitForReadyAsync(
        BaseSnowflakeCredentials credentials,
        System.Threading.CancellationToken cancellationToken = default
    )
    {
        ITargetDatabaseOperations ops = await ResolveOpsAsync(credentials, cancellationToken);
        // Readiness is awaited on the worker half, not on the orchestrator half used elsewhere in
        // this class.
        await ops.Worker.WaitUntilReadyAsync(cancellationToken);
    }

    public async System.Threading.Tasks.Task WaitForWorkflowTableReadyAsync(
        BaseSnowflakeCredentials credentials,
        System.Threading.CancellationToken cancellationToken = default
    )
    {
        ITargetDatabaseOperations ops = await ResolveOpsAsync(credentials, cancellationToken);
        // Waits through the cloud data migration operations for the workflow table, passing the
        // token on.
        await ops.CloudDataMigration.WaitForWorkflowTableToBeReady(cancellationToken);
    }
}
