/*
 * Fills in the Data Exchange Worker parts of a shared SPCS update flow: image name, display name
 * and error codes. It also supplies the service calls for status, deployed compute pool, upgrade
 * and readiness waiting, each forwarding the resolved credentials and the --service-name value. It
 * builds the command text shown for recreating the service, and rebases a custom image to a target
 * version through ICustomImageRebaser. The worker Snowflake service also serves as the compute
 * pool service.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using System.Threading;
using Snowflake.SnowConvert.Cli.Commands.SnowflakeService;
using Snowflake.SnowConvert.Databases;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Worker;

/// <summary>
/// Command to update the Data Exchange Worker SPCS container image.
/// </summary>
public class DataWorkerUpdateCommand : SpcsServiceUpdateCommandBase<DataWorkerUpdateSettings>
{
    private readonly IWorkerSnowflakeService _workerSnowflakeService;
    private readonly ICustomImageRebaser _customImageRebaser;

    public DataWorkerUpdateCommand(
        CommandDependencies dependencies,
        DevChannelSpcsSetupHelper devChannelSpcsSetupHelper,
        IWorkerSnowflakeService workerSnowflakeService,
        ICustomImageRebaser customImageRebaser)
        : base(dependencies, devChannelSpcsSetupHelper)
    {
        _workerSnowflakeService = workerSnowflakeService;
        _customImageRebaser = customImageRebaser;
    }

    /// <summary>
    /// The same literal is passed as ImageName in RebaseCustomImageAsync. Changing one without the
    /// other would make the two disagree.
    /// </summary>
    protected override string DevServiceImageName => "data-exchange-worker";

    protected override string CommandName => "WorkerUpdate";
    protected override string ServiceDisplayName => "Data Exchange Worker Service";
    /// <summary>
    /// DMG0032 is the same failure code the worker status command uses for status failures.
    /// </summary>
    protected override string StatusFailedError => "DMG0032";
    protected override string UpdateFailedError => "DMG0042";
    protected override string NotRunningError => "DMG0071";

    /// <summary>
    /// No separate compute pool service is injected, so the worker service instance covers compute
    /// pool operations too.
    /// </summary>
    protected override IComputePoolService ComputePoolService => _workerSnowflakeService;

    /// <summary>
    /// The source connection is written as the literal text &lt;source-connection&gt;, which the
    /// user replaces. The pool, service name and custom image come from the caller and settings.
    /// </summary>
    protected override string RecreateCommand(DataWorkerUpdateSettings settings, string computePool, string? customImage) =>
        SpcsSetupRecreateCommand.ForWorker(computePool)
            .Option("--service-name", settings.ServiceName)
            .Option("--source-connection", "<source-connection>")
            .Option("--custom-image", customImage)
            .Build();

    /// <summary>
    /// The role comes from the resolved credentials through a null-conditional, so it is null when
    /// no credentials were resolved.
    /// </summary>
    protected override async Task<CustomImageRebaseResult> RebaseCustomImageAsync(
        string customImage,
        string targetVersion,
        CancellationToken cancellationToken) =>
        await _customImageRebaser.RebaseAsync(
            new CustomImageRebaseRequest(
                SnowConnectionName: ResolvedSnowflakeConnectionId,
                Role: ResolvedSnowflakeCredentials?.Role,
                CustomImage: customImage,
                ImageName: "data-exchange-worker",
                TargetVersion: targetVersion),
            cancellationToken);

    /// <summary>
    /// Like the other hooks, this passes settings.ServiceName so a non-default worker service can
    /// be targeted.
    /// </summary>
    protected override Task<SpcsServiceStatus> GetStatusAsync(DataWorkerUpdateSettings settings, CancellationToken cancellationToken) =>
        _workerSnowflakeService.GetStatusAsync(ResolvedSnowflakeCredentials, settings.ServiceName, cancellationToken);

    protected override Task<string?> GetDeployedComputePoolAsync(DataWorkerUpdateSettings settings, CancellationToken cancellationToken) =>
        _workerSnowflakeService.GetDeployedComputePoolAsync(ResolvedSnowflakeCredentials, settings.ServiceName, cancellationToken);

    /// <summary>
    /// The upgrade-starting callback is passed through untouched. Deciding whether an upgrade is
    /// needed happens inside the worker service.
    /// </summary>
    protected override Task<SpcsUpgradeResult> UpgradeIfNeededAsync(
        DataWorkerUpdateSettings settings,
        string computePoolName,
        string warehouseName,
        string? customImagePath,
        Action<string, string> onUpgradeStarting,
        CancellationToken cancellationToken) =>
        _workerSnowflakeService.UpgradeIfNeededAsync(
            ResolvedSnowflakeCredentials,
            settings.ServiceName,
            computePoolName,
            warehouseName,
            customImagePath,
            onUpgradeStarting,
            cancellationToken);

    /// <summary>
    /// Timeout, poll interval and progress callback all come from the caller. This override only
    /// adds the credentials and service name.
    /// </summary>
    protected override Task<SpcsServiceReadiness> WaitForServiceRunningAsync(
        DataWorkerUpdateSettings settings,
        TimeSpan timeout,
        TimeSpan pollInterval,
        Action<SpcsServiceReadiness> onProgress,
        CancellationToken cancellationToken) =>
        _workerSnowflakeService.WaitForServiceRunningAsync(
            ResolvedSnowflakeCredentials,
            settings.ServiceName,
            timeout,
            pollInterval,
            onProgress,
            cancellationToken);
}

/// <summary>
/// Settings for the worker update command.
/// </summary>
[ExcludeFromCodeCoverage]
public class DataWorkerUpdateSettings : SpcsServiceUpdateSettings
{
    /// <summary>
    /// Null by default. The description's default service name is applied outside this class.
    /// </summary>
    [CommandOption("--service-name <SERVICE_NAME>")]
    [Description("Name of the Data Exchange Worker SPCS service to act on, so multiple workers can coexist in one account. Sanitized to a safe SQL identifier and uppercased. Defaults to DATA_EXCHANGE_WORKER_SERVICE.")]
    public string? ServiceName { get; set; } = null;
}
