/*
 * Starts a data exchange worker in one of two ways, chosen by the Local setting. Without it, the
 * command ensures the orchestrator is set up and can resume a suspended compute pool. It then
 * waits for orchestrator readiness, reports a pending image update as a warning, and resumes the
 * cloud service, writing either console output or a JSON result. With it, the command resolves and
 * hydrates the worker config, shows an identity table, waits up to 30 seconds for the
 * orchestrator, prepares the Python environment and runs doctor checks. It then starts a detached
 * background process or runs the worker in the foreground, recording the process in a local
 * registry.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Commands;
using Snowflake.SnowConvert.Cli.Commands.Data.Doctor;
using Snowflake.SnowConvert.Cli.Commands.Data.Workflow.Config;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Console.Writers.Json;
using Snowflake.SnowConvertDesktop.Common.Constants;
using Snowflake.SnowConvert.Cli.Infrastructure.Hosting;
using Snowflake.SnowConvert.Cli.Services.Updates;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Worker;

/// <summary>
///     Command to start or resume a Data Exchange Worker (DEW).
///     Default behavior: Resumes the existing SPCS service.
///     With --local flag: Runs the worker as a local process.
/// </summary>
public class DataWorkerStartCommand : SnowflakeSimpleCommandBase<DataWorkerStartSettings>
{
    /// <summary>
    /// Injected collaborators; _dewService is disposed at the end of every local run when its
    /// implementation is IDisposable.
    /// </summary>
    private readonly IWorkerSnowflakeService _workerSnowflakeService;
    private readonly IDewService _dewService;
    private readonly IDoctorResultWriter _doctorWriter;
    private readonly IAutoUpdatePolicy _autoUpdatePolicy;
    private readonly ILocalProcessRegistry _localProcessRegistry;
    private readonly DevChannelSpcsSetupHelper _devChannelSpcsSetupHelper;

    /// <summary>
    ///     Deadline for the local worker's foreground startup readiness probe: the process
    ///     reaches ready as soon as the orchestrator schema is confirmed, or the probe falls
    ///     back to a soft warning. Does not bound the worker's own runtime once it is running.
    /// </summary>
    private const int LocalOrchestratorReadinessTimeoutSeconds = 30;

    public DataWorkerStartCommand(
        CommandDependencies dependencies,
        IWorkerSnowflakeService workerSnowflakeService,
        IDewService dewService,
        IDoctorResultWriter doctorWriter,
        IAutoUpdatePolicy autoUpdatePolicy,
        ILocalProcessRegistry localProcessRegistry,
        DevChannelSpcsSetupHelper devChannelSpcsSetupHelper
    ) : base(dependencies)
    {
        _workerSnowflakeService = workerSnowflakeService;
        _dewService = dewService;
        _doctorWriter = doctorWriter;
        _autoUpdatePolicy = autoUpdatePolicy;
        _localProcessRegistry = localProcessRegistry;
        _devChannelSpcsSetupHelper = devChannelSpcsSetupHelper;
    }

    /// <summary>
    /// Name this command reports to the base class.
    /// </summary>
    protected override string CommandName => "WorkerStart";

    protected override SnowflakeResolutionPolicy SnowflakePolicy =>
        SnowflakeResolutionPolicy.LocalMetadataOptional;

    /// <summary>
    /// The command runs without a loaded project.
    /// </summary>
    protected override bool RequiresProject => false;

    /// <summary>
    /// The started-event telemetry carries only the operation tag and the Local flag, not config
    /// paths or connection names.
    /// </summary>
    protected override object GetTelemetryPayloadForStartedEvent(DataWorkerStartSettings settings)
    {
        return new { Operation = "DEW", Local = settings.Local };
    }

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        DataWorkerStartSettings settings,
        CancellationToken cancellationToken
    )
    {
        // Only the local path gets a shutdown scope and disposes the DEW service; the cloud path
        // below uses the caller's token directly.
        if (settings.Local)
        {
            // The local run observes shutdown.Token rather than the raw token, so both the scope's
            // shutdown signal and the caller's cancellation can end it; the scope is disposed when
            // the branch returns.
            using var shutdown = ShutdownSignalScope.Listen(cancellationToken);

            // The finally releases the DEW service on success, failure or exception alike; the
            // `as` cast makes it a no-op for non-disposable implementations.
            try
            {
                return await RunLocalWorkerAsync(settings, shutdown.Token);
            }
            finally
            {
                (_dewService as IDisposable)?.Dispose();
            }
        }

        return await ResumeCloudWorkerAsync(settings, cancellationToken);
    }

    /// <summary>
    /// Returns the first failing Result in this order: orchestrator setup, compute pool resume,
    /// service resume. The readiness wait and the update check only shape the output and never
    /// change the outcome.
    /// </summary>
    private async Task<Result> ResumeCloudWorkerAsync(
        DataWorkerStartSettings settings,
        CancellationToken cancellationToken
    )
    {
        // The header is console-only; in JSON mode the outcome is reported through
        // JsonEnvelope.SetResult instead.
        if (!JsonEnvelope.IsActive)
        {
            Console.CliHeader("Resume Data Exchange Worker Service");
        }

        // Sets up the orchestrator if it isn't set up yet: a worker can only serve work the
        // orchestrator delegates, so resuming it over a fresh connection must heal a missing
        // orchestrator.
        var orchestratorResult = await DataEnvironmentSetup.EnsureOrchestratorSetUpAsync(
            _workerSnowflakeService,
            ResolvedSnowflakeCredentials!,
            "scai data worker start",
            cancellationToken
        );

        // A setup failure is returned unchanged before any compute pool or service call is made.
        if (!orchestratorResult.Ok)
        {
            return orchestratorResult;
        }

        var computePoolResult = await _workerSnowflakeService.GetDeployedComputePoolAsync(
            ResolvedSnowflakeCredentials!,
            settings.ServiceName,
            cancellationToken
        );

        // A null, empty or whitespace pool name skips the pool step and goes straight to the
        // readiness wait.
        if (!string.IsNullOrWhiteSpace(computePoolResult))
        {
            // Whether a suspended pool gets resumed or fails the command depends on
            // settings.ResumeComputePool; failures carry WorkerServiceResumeFailed.
            var resumeComputePoolResult = await DataEnvironmentSetup.EnsureComputePoolResumedAsync(
                _workerSnowflakeService,
                Console,
                ResolvedSnowflakeCredentials!,
                computePoolResult,
                settings.ResumeComputePool,
                ScErrors.DataMigration.WorkerServiceResumeFailed,
                cancellationToken
            );

            if (!resumeComputePoolResult.Ok)
            {
                return resumeComputePoolResult;
            }
        }

        // Warm up the orchestrator service before resuming the worker, so we don't hit
        // "no orchestrator deployed" 500s on the first query.
        await DataEnvironmentSetup.WaitForOrchestratorReadyAsync(
            Console,
            () =>
                _workerSnowflakeService.WaitForReadyAsync(
                    ResolvedSnowflakeCredentials!,
                    cancellationToken
                )
        );

        // The raw status passes through the dev-channel helper first, so IsOutOfDate,
        // DeployedVersion and TargetVersion below all come from the returned status.
        var workerStatus = await _devChannelSpcsSetupHelper.TargetDevBuildAsync(
            await _workerSnowflakeService.GetStatusAsync(
                ResolvedSnowflakeCredentials!,
                settings.ServiceName,
                cancellationToken
            ),
            cancellationToken
        );
        var updateAvailable = workerStatus.IsOutOfDate;
        // An available update never blocks the resume. It only produces a warning whose reason
        // depends on the status and on whether auto-update is disabled, and the service restarts
        // on its deployed image.
        if (updateAvailable)
        {
            var keepReason = SpcsUpgradeGate.ResumeKeepsImageReason(
                workerStatus,
                "scai data worker update",
                _autoUpdatePolicy.IsDisabled()
            );
            EmitWarning(
                "SERVICE_UPDATE_AVAILABLE",
                SpcsUpgradeGate.FormatUpdateAvailableMessage(
                    "Data Exchange Worker Service",
                    workerStatus,
                    keepReason
                )
            );
            if (!JsonEnvelope.IsActive)
            {
                Console.Spacing();
            }
        }

        var result = await Console.RunWithSpinnerAsync(
            "Resuming Data Exchange Worker Service...",
            () =>
                _workerSnowflakeService.ResumeAsync(
                    ResolvedSnowflakeCredentials!,
                    settings.ServiceName,
                    cancellationToken
                )
        );

        // The underlying error is logged, then wrapped in WorkerServiceResumeFailed, with "Unknown
        // error" used when the error text is null.
        if (!result.Ok)
        {
            Logger.LogError("Failed to resume Data Exchange Worker Service: {Error}", result.Error);

            return Result.Failure(
                ScErrors.DataMigration.WorkerServiceResumeFailed,
                ("message", result.Error ?? "Unknown error")
            );
        }

        // JSON mode returns here after recording the result, so the success panel and stop
        // reminder are console-only.
        if (JsonEnvelope.IsActive)
        {
            // UpdateApplied is always false because resume keeps the deployed image, and
            // OrchestratorRegistered is always false on this path.
            JsonEnvelope.SetResult(
                new
                {
                    ConfigurationExists = true,
                    OrchestratorRegistered = false,
                    UpdateAvailable = updateAvailable,
                    UpdateApplied = false,
                    CurrentVersion = workerStatus.DeployedVersion,
                    TargetVersion = workerStatus.TargetVersion,
                    data = ResolvedDataIdentity(SnowConvertMetadata.MigrationSchema)
                }
            );
            return Result.Success();
        }

        Console.SuccessPanel("Data Exchange Worker Service resumed successfully.");
        Console.Warning("Remember to stop the worker when it is no longer needed: scai data worker stop");
        Console.Spacing();

        return Result.Success();
    }

    /// <summary>
    /// Returns the first failing step in order: JSON check, config hydration, environment setup,
    /// doctor checks, then the worker run itself. A readiness timeout only warns.
    /// </summary>
    private async Task<Result> RunLocalWorkerAsync(
        DataWorkerStartSettings settings,
        CancellationToken cancellationToken
    )
    {
        // JSON output is only allowed with Detach; a foreground run in JSON mode fails with
        // LocalWorkerJsonNotSupported before any config is read.
        if (JsonEnvelope.IsActive && !settings.Detach)
        {
            return Result.Failure(ScErrors.DataMigration.LocalWorkerJsonNotSupported);
        }

        // Two configs coexist from here on. dewConfig, resolved from the optional ConfigFile
        // argument, drives the display, pid file path and registry entry. The hydrated path is
        // what the doctor, the environment setup and the worker process receive.
        var dewConfig = _dewService.ResolveConfig(settings.ConfigFile);

        var hydratedConfigResult = await _dewService.HydrateConfigForRunAsync(dewConfig);

        if (!hydratedConfigResult.Ok)
        {
            return Result.Failure(hydratedConfigResult.Error);
        }

        var hydratedConfigPath = hydratedConfigResult.Data;

        Console.Header("Snowflake SnowConvert CLI - Start Local Data Exchange Worker");

        var table = ConsoleFormatters.CreateConfigTable();
        table.AddRow(
            ConsoleFormatters.Highlight("Configuration file", AnsiColor.Teal),
            dewConfig.Path.EscapeMarkup()
        );

        // The connection id is passed only when one was resolved, otherwise null.
        DataIdentitySection.AppendTo(
            table,
            DataConnectionIdentity.For(
                HasResolvedSnowflakeConnectionId ? ResolvedSnowflakeConnectionId : null,
                dewConfig.Source?.ConnectionName,
                SnowConvertMetadata.MigrationSchema,
                dewConfig.Affinity
            )
        );

        Console.Write(table);
        Console.Spacing();

        // Warm up the orchestrator service before the foreground worker process starts, so the
        // worker does not log "no orchestrator deployed" 500s while connecting.
        if (ResolvedSnowflakeCredentials != null)
        {
            // The linked source cancels on caller shutdown or after
            // LocalOrchestratorReadinessTimeoutSeconds, whichever comes first; the whole wait is
            // skipped when no credentials were resolved.
            using var readinessCts = CancellationTokenSource.CreateLinkedTokenSource(
                cancellationToken
            );

            readinessCts.CancelAfter(
                TimeSpan.FromSeconds(LocalOrchestratorReadinessTimeoutSeconds)
            );

            // The exception filter separates the two causes. If readiness is still unconfirmed
            // after 30 seconds, or the probe throws, a warning is written and startup continues.
            // If the caller's token was cancelled, the filter is false and the exception
            // propagates out of the command.
            try
            {
                await DataEnvironmentSetup.WaitForOrchestratorReadyAsync(
                    Console,
                    () =>
                        _workerSnowflakeService.WaitForReadyAsync(
                            ResolvedSnowflakeCredentials,
                            readinessCts.Token
                        )
                );
            }
            catch (Exception e) when (!cancellationToken.IsCancellationRequested)
            {
                Logger.LogWarning(
                    e,
                    "Orchestrator schema readiness not confirmed within {TimeoutSeconds}s; starting the local worker anyway.",
                    LocalOrchestratorReadinessTimeoutSeconds
                );

                Console.Warning("Orchestrator schema not confirmed ready; starting the worker anyway.");
                Console.Spacing();
            }
        }

        // Single path: always build/refresh the managed venv before every run.
        var envResult = await Console.RunWithInstallActivityAsync(
            "Setting up Python environment for the data exchange worker...",
            onPipOutput => _dewService.EnsureEnvironmentAsync(
                skipPipUpgrade: _autoUpdatePolicy.IsDisabled(),
                configPath: hydratedConfigPath,
                cancellationToken: cancellationToken,
                onPipOutput: onPipOutput
            )
        );

        // The environment step skips the pip upgrade when auto-update is disabled; any failure is
        // returned unchanged before doctor checks run.
        if (!envResult.Ok)
        {
            return envResult;
        }

        Console.Success("Data Exchange Worker python environment is ready.");
        Console.Spacing();

        // With SkipDoctor the list is empty, so no check can block the start. Otherwise the doctor
        // also appends the config integrity checks for dewConfig.
        var doctorChecks = settings.SkipDoctor
            ? []
            : await RunDoctorAsync(hydratedConfigPath, cancellationToken, dewConfig);
        // Only Fail blocks, and source-reachability failures are exempt. For example, a lone
        // failing check in section "DEW" labelled "TCP:" plus anything lets the worker start,
        // while any other Fail stops it.
        var failedChecks = doctorChecks
            .Where(c => c.Status == DoctorCheckStatus.Fail && !IsSourceReachabilityCheck(c))
            .ToList();

        if (failedChecks.Count > 0)
        {
            DoctorChecksHelpers.LogFailedChecks(Logger, failedChecks);

            return Result.Failure(
                ScErrors.DataDoctor.DoctorChecksHaveFailures,
                DoctorChecksHelpers.FormatFailedChecks(failedChecks)
            );
        }

        // The detached path does its own registration with the process id, and never reaches the
        // foreground registry handling below.
        if (settings.Detach)
        {
            return await StartDetachedWorkerAsync(
                settings,
                dewConfig,
                hydratedConfigPath,
                cancellationToken
            );
        }

        Console.Status("Starting data exchange worker...");
        Console.Spacing();

        var (onStdoutOutput, onStderrOutput) = Console.ForegroundStreamHandlers();

        // An empty string stands for "no resolved connection". These three locals are captured
        // once so Unregister receives exactly the key values Register got.
        var workerConnectionId = HasResolvedSnowflakeConnectionId
            ? ResolvedSnowflakeConnectionId
            : string.Empty;

        var workerMetadataDatabase = SnowConvertMetadata.DatabaseName;
        var workerAffinity = dewConfig.Affinity;

        // The entry exists only for the foreground run's lifetime; the finally below removes it
        // whether the run succeeds, fails or throws.
        _localProcessRegistry.Register(
            LocalProcessKind.Worker,
            workerConnectionId,
            workerMetadataDatabase,
            workerAffinity,
            dewConfig.Source?.ConnectionName,
            dewConfig.Path,
            "1.50.0"
        );

        // The pid file path comes from the user's config path, not the hydrated one, matching the
        // detached path's derivation.
        var pidFilePath = DewPaths.GetWorkerPidFilePath(dewConfig.Path);
        Result result;

        try
        {
            // The positional callback prints the started message and onReady prints the ready
            // message; when each fires is decided inside RunForegroundAsync.
            result = await _dewService.RunForegroundAsync(
                hydratedConfigPath,
                onStdoutOutput,
                onStderrOutput,
                () =>
                {
                    Console.Success("Data Exchange Worker started.");
                    Console.Spacing();
                },
                localResultsDirectory: settings.LocalResultsDirectory,
                pidFilePath: pidFilePath,
                onReady: () =>
                    Console.Success(
                        "Data Exchange Worker is ready: every worker thread is polling for tasks."
                    ),
                cancellationToken: cancellationToken
            );
        }
        finally
        {
            _localProcessRegistry.Unregister(
                LocalProcessKind.Worker,
                workerConnectionId,
                workerMetadataDatabase,
                workerAffinity
            );
        }

        Console.Spacing();

        // Failures return without a closing message; success wording depends on whether the run
        // ended through cancellation.
        if (result.Ok)
        {
            // Ctrl+C is the documented, reliable way to stop the foreground worker,
            // so a clean shutdown in response to it is success, not failure.
            Console.Success(
                cancellationToken.IsCancellationRequested
                    ? "Data Exchange Worker stopped."
                    : "Data Exchange Worker completed successfully."
            );
        }

        return result;
    }

    /// <summary>
    /// Registers the worker only after StartDetachedAsync reports it ready, and never unregisters
    /// it here, since the background process outlives the command.
    /// </summary>
    private async Task<Result> StartDetachedWorkerAsync(
        DataWorkerStartSettings settings,
        DewConfigContext dewConfig,
        string hydratedConfigPath,
        CancellationToken cancellationToken
    )
    {
        var pidFilePath = DewPaths.GetWorkerPidFilePath(dewConfig.Path);
        // For example, without --ready-timeout this is 120 seconds, and with --ready-timeout 30 it
        // is 30 seconds.
        var readyTimeout = TimeSpan.FromSeconds(settings.EffectiveReadyTimeoutSeconds);

        var detachedResult = await Console.RunWithSpinnerAsync(
            DataEnvironmentSetup.WorkerDetachedWaitingMessage(
                settings.EffectiveReadyTimeoutSeconds
            ),
            () =>
                _dewService.StartDetachedAsync(
                    hydratedConfigPath,
                    pidFilePath,
                    readyTimeout,
                    settings.LocalResultsDirectory,
                    cancellationToken
                )
        );

        if (!detachedResult.Ok)
        {
            return Result.Failure(detachedResult.Error);
        }

        // Data is treated as non-null whenever the start result is Ok.
        var detached = detachedResult.Data!;

        var workerConnectionId = HasResolvedSnowflakeConnectionId
            ? ResolvedSnowflakeConnectionId
            : string.Empty;

        _localProcessRegistry.Register(
            LocalProcessKind.Worker,
            workerConnectionId,
            SnowConvertMetadata.DatabaseName,
            dewConfig.Affinity,
            dewConfig.Source?.ConnectionName,
            dewConfig.Path,
            "1.50.0",
            detached.Pid
        );

        const string StopCommand = "scai data worker stop --local";
        // For example, ConfigFile "dew.toml" yields "scai data worker stop --local dew.toml",
        // while a null or blank ConfigFile yields the bare stop command.
        var stopCommand = StopCommand + (string.IsNullOrWhiteSpace(settings.ConfigFile) ? string.Empty : " " + settings.ConfigFile);

        // Ready is reported as true because this point is reached only after the ready wait
        // succeeded.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(
                new
                {
                    ConfigurationExists = true,
                    Started = true,
                    Ready = true,
                    Pid = detached.Pid,
                    LogPath = detached.LogPath,
                    PidFilePath = pidFilePath,
                    ConfigPath = dewConfig.Path,
                    StopCommand = stopCommand,
                    data = DataConnectionIdentity.For(
                        HasResolvedSnowflakeConnectionId ? ResolvedSnowflakeConnectionId : null,
                        dewConfig.Source?.ConnectionName,
                        SnowConvertMetadata.MigrationSchema,
                        dewConfig.Affinity
                    )
                }
            );

            return Result.Success();
        }

        Console.Success(DataEnvironmentSetup.WorkerDetachedReadyMessage(detached.Pid));
        Console.InfoLine("Log", detached.LogPath);
        Console.InfoLine("Stop it with", stopCommand);
        Console.Spacing();

        return Result.Success();
    }

    /// <summary>
    ///     A doctor failure on the source DEW's own network path (its TCP check, or the
    ///     "Source connection" orchestrator-side check) is a connectivity/DNS/firewall problem on
    ///     the source host, not a DEW CLI problem: the remaining checks verify the orchestrator on
    ///     Snowflake and cannot speak for the source database. Launching regardless is the correct
    ///     behaviour for a DEW pointed at an unreachable source.
    /// </summary>
    private static bool IsSourceReachabilityCheck(DoctorCheck check)
    {
        // Both comparisons are ordinal and case-sensitive. "source connection" in lowercase does
        // not match, and a "TCP:" label under any section other than "DEW" is not exempt.
        return string.Equals(check.Label, "Source connection", StringComparison.Ordinal)
            || (string.Equals(check.Section, "DEW", StringComparison.Ordinal)
                && check.Label.StartsWith("TCP:", StringComparison.Ordinal));
    }

    /// <summary>
    /// A null configPath falls back to DoctorChecksHelpers.ResolveExistingConfigPath(null); this
    /// command always passes the hydrated path.
    /// </summary>
    private async Task<IReadOnlyList<DoctorCheck>> RunDoctorAsync(
        string? configPath,
        CancellationToken cancellationToken,
        DewConfigContext? persistentConfig = null
    )
    {
        var doctorConfigPath = configPath ?? DoctorChecksHelpers.ResolveExistingConfigPath(null);

        var doctorChecks = await Console.RunWithSpinnerAsync(
            "Running data exchange worker checks...",
            () => _dewService.RunDoctorAsync(doctorConfigPath, cancellationToken)
        );

        // Without persistentConfig only the service's doctor checks are returned. With it, the
        // config integrity checks are appended after them, using the resolved connection id when
        // there is one.
        var checks = persistentConfig == null
            ? doctorChecks.ToList()
            : [
                ..doctorChecks,
                ..await DewConfigIntegrityChecks.BuildAsync(
                    persistentConfig,
                    ConnectionResolver,
                    sourceConnectionOverride: null,
                    cliSnowflakeConnectionName: HasResolvedSnowflakeConnectionId
                        ? ResolvedSnowflakeConnectionId
                        : null,
                    ProjectMetadata
                )
            ];

        // The compact check table is written only when there is at least one check.
        if (checks.Count > 0)
        {
            _doctorWriter.WriteCompactChecks(checks);
        }

        return checks;
    }
}
