/*
 * Plugs the orchestrator into the shared in-place SPCS update flow of its base class. Each hook
 * either supplies a constant (image name, display name, error codes) or forwards to the injected
 * orchestrator service with the resolved Snowflake credentials. The base class decides when the
 * status check, compute pool lookup, upgrade and readiness wait are called. The settings type adds
 * nothing to the shared update settings.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Orchestrator
{
    /// <summary>
    /// Update the Data Migration Orchestrator on an existing SPCS service in place.
    /// </summary>
    public class DataOrchestratorUpdateCommand : SpcsServiceUpdateCommandBase<DataOrchestratorUpdateSettings>
    {
        /// <summary>
        /// Serves as the compute pool service and as the target of every status, pool, upgrade and
        /// wait call, so all hooks act on the same service.
        /// </summary>
        private readonly IOrchestratorSnowflakeService _orchestratorSnowflakeService;

        public DataOrchestratorUpdateCommand(
            CommandDependencies dependencies,
            DevChannelSpcsSetupHelper devChannelSpcsSetupHelper,
            IOrchestratorSnowflakeService orchestratorSnowflakeService)
            : base(dependencies, devChannelSpcsSetupHelper)
        {
            _orchestratorSnowflakeService = orchestratorSnowflakeService;
        }

        /// <inheritdoc />
        protected override string DevServiceImageName => "data-migration-orchestrator";
        protected override string CommandName => "OrchestratorUpdate";
        protected override string ServiceDisplayName => "Data Migration Service";
        /// <summary>
        /// The error codes the base class returns for a failed status check, a failed update and a
        /// service that is not running.
        /// </summary>
        protected override string StatusFailedError => "DMG0033";
        protected override string UpdateFailedError => "DMG0041";
        protected override string NotRunningError => "DMG0070";
        /// <inheritdoc />
        protected override IComputePoolService ComputePoolService => _orchestratorSnowflakeService;

        /// <inheritdoc />
        protected override string RecreateCommand(
            DataOrchestratorUpdateSettings settings, string computePool, string? customImage)
            => SpcsSetupRecreateCommand.ForOrchestrator(computePool)
                .Option("--custom-image", customImage)
                .Build();

        /// <summary>
        /// Status depends only on the resolved credentials; nothing from settings is passed to the
        /// service.
        /// </summary>
        protected override Task<SpcsServiceStatus> GetStatusAsync(
            DataOrchestratorUpdateSettings settings, CancellationToken cancellationToken)
            => _orchestratorSnowflakeService.GetStatusAsync(ResolvedSnowflakeCredentials, cancellationToken);

        /// <summary>
        /// The nullable pool name from the service is returned as-is, without any check here.
        /// </summary>
        protected override Task<string?> GetDeployedComputePoolAsync(
            DataOrchestratorUpdateSettings settings, CancellationToken cancellationToken)
            => _orchestratorSnowflakeService.GetDeployedComputePoolAsync(ResolvedSnowflakeCredentials, cancellationToken);

        /// <summary>
        /// All nullable arguments and the onUpgradeStarting callback are forwarded unchanged; the
        /// service decides whether an upgrade is needed.
        /// </summary>
        protected override Task<SpcsUpgradeResult> UpgradeIfNeededAsync(
            DataOrchestratorUpdateSettings settings, string? computePoolName, string? warehouseName,
            string? customImagePath, Action<string, string>? onUpgradeStarting, CancellationToken cancellationToken)
            => _orchestratorSnowflakeService.UpgradeIfNeededAsync(
                ResolvedSnowflakeCredentials, computePoolName, warehouseName, customImagePath,
                onUpgradeStarting, cancellationToken);

        /// <summary>
        /// The timeout and poll interval come from the base class, and each readiness reading is
        /// passed back through onProgress.
        /// </summary>
        protected override Task<SpcsServiceReadiness> WaitForServiceRunningAsync(
            DataOrchestratorUpdateSettings settings, TimeSpan timeout, TimeSpan pollInterval,
            Action<SpcsServiceReadiness>? onProgress, CancellationToken cancellationToken)
            => _orchestratorSnowflakeService.WaitForServiceRunningAsync(
                ResolvedSnowflakeCredentials, timeout, pollInterval, onProgress, cancellationToken);
    }

    /// <summary>Settings for `scai data orchestrator update`.</summary>
    [ExcludeFromCodeCoverage]
    public class DataOrchestratorUpdateSettings : SpcsServiceUpdateSettings
    {
    }
}
