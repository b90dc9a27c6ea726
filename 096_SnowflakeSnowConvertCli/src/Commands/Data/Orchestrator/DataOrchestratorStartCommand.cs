/*
 * Starts the data migration orchestrator in one of two ways. With --local it runs the orchestrator
 * as a local process: it checks the preconditions, resolves the affinity, prepares the Python
 * environment and runs the doctor checks, then either launches a detached process or runs one in
 * the foreground. Without --local it resumes the Snowflake SPCS service instead: it first resumes
 * a suspended compute pool, then passes an upgrade gate that may upgrade and start the service,
 * and only otherwise calls resume. Each step returns a Result, and the first failure ends the run
 * early. Output goes to the JSON envelope when it is active, and to console panels otherwise.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Cli.Commands.Data.Doctor;
using Snowflake.SnowConvert.Cli.Commands.Data.Workflow.Config;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Infrastructure.Hosting;
using Snowflake.SnowConvert.Cli.Services.Updates;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Databases.Snowflake.Operations;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Constants;
using Snowflake.SnowConvertDesktop.Common.Utils;
using Spectre.Console;
using Spectre.Console.Cli;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Console.Formatting;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Orchestrator;

/// <summary>
/// Keeps only injected services and no state of its own, so each run depends only on the settings
/// and the Resolved* connection members inherited from the base command.
/// </summary>
public class DataOrchestratorStartCommand : SnowflakeSimpleCommandBase<DataOrchestratorStartSettings>
{
    private readonly IDatabaseOperationsFactory _databaseOperationsFactory;
    /// <summary>
    /// Service for the SPCS side. The cloud path uses it for the compute pool, status, upgrade and
    /// resume, and the local doctor uses it to detect a running SPCS service.
    /// </summary>
    private readonly IOrchestratorSnowflakeService _orchestratorSnowflakeService;
    /// <summary>
    /// Service for the local process side: the Python environment, the orchestrator doctor, and the
    /// foreground and detached runs.
    /// </summary>
    private readonly IOrchestratorService _orchestratorService;
    private readonly IDoctorResultWriter _doctorWriter;
    private readonly IAutoUpdatePolicy _autoUpdatePolicy;
    /// <summary>
    /// Records running local orchestrators keyed by connection id, metadata database and affinity,
    /// so Register and Unregister must be called with the same four values.
    /// </summary>
    private readonly ILocalProcessRegistry _localProcessRegistry;
    private readonly DevChannelSpcsSetupHelper _devChannelSpcsSetupHelper;
    private readonly IDewService _dewService;

    public DataOrchestratorStartCommand(
        CommandDependencies dependencies,
        IDatabaseOperationsFactory databaseOperationsFactory,
        IOrchestratorSnowflakeService orchestratorSnowflakeService,
        IOrchestratorService orchestratorService,
        IDoctorResultWriter doctorWriter,
        IAutoUpdatePolicy autoUpdatePolicy,
        ILocalProcessRegistry localProcessRegistry,
        DevChannelSpcsSetupHelper devChannelSpcsSetupHelper,
        IDewService dewService) : base(dependencies)
    {
        _databaseOperationsFactory = databaseOperationsFactory;
        _orchestratorSnowflakeService = orchestratorSnowflakeService;
        _orchestratorService = orchestratorService;
        _doctorWriter = doctorWriter;
        _autoUpdatePolicy = autoUpdatePolicy;
        _localProcessRegistry = localProcessRegistry;
        _devChannelSpcsSetupHelper = devChannelSpcsSetupHelper;
        _dewService = dewService;
    }

    protected override string CommandName => "OrchestratorStart";

    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.LocalMetadataOptional;

    // Starting the orchestrator is not scoped to a SCAI project.
    protected override bool RequiresProject => false;

    /// <summary>
    /// Adds the local flag to the started event, so telemetry can tell local runs from SPCS
    /// resumes.
    /// </summary>
    protected override object GetTelemetryPayloadForStartedEvent(DataOrchestratorStartSettings settings)
    {
        return new { serviceType = "DMO", local = settings.Local };
    }

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context, DataOrchestratorStartSettings settings, CancellationToken cancellationToken)
    {
        // The local run uses the token of a shutdown-signal scope instead of the caller's token.
        // The using disposes the scope once the run returns.
        if (settings.Local)
        {
            using var shutdown = ShutdownSignalScope.Listen(cancellationToken);
            return await RunLocalOrchestratorAsync(settings, shutdown.Token);
        }

        // The auto-update policy is read here, at call time, and passed on as a plain flag.
        return await ResumeCloudServiceAsync(
            _autoUpdatePolicy.IsDisabled(), settings.Yes, settings.ResumeComputePool, cancellationToken);
    }

    /// <summary>
    /// The order matters: the compute pool must be running before the upgrade gate reads the
    /// service status or upgrades it, and resume is called only when no upgrade happened.
    /// </summary>
    private async Task<Result> ResumeCloudServiceAsync(
        bool autoUpdateDisabled, bool skipPrompt, bool resumeComputePool, CancellationToken cancellationToken)
    {
        // The header is skipped in JSON mode, so the envelope output is not mixed with decorated
        // text.
        if (!JsonEnvelope.IsActive)
        {
            Console.CliHeader("Resume Data Migration Service");
        }

        // Resume a suspended compute pool first when needed.
        var computePoolName = await _orchestratorSnowflakeService.GetDeployedComputePoolAsync(
            ResolvedSnowflakeCredentials, cancellationToken);

        // If no compute pool name comes back (null, empty or whitespace), the pool step is skipped
        // and the flow goes straight to the upgrade gate.
        if (!string.IsNullOrWhiteSpace(computePoolName))
        {
            // Without the --resume-compute-pool flag, a suspended pool makes this step fail, and
            // that failure Result is returned unchanged.
            var poolResult = await DataEnvironmentSetup.EnsureComputePoolResumedAsync(
                _orchestratorSnowflakeService, Console, ResolvedSnowflakeCredentials, computePoolName,
                resumeComputePool, "DMG0021", cancellationToken);

            if (!poolResult.Ok)
            {
                return poolResult;
            }
        }

        var spcsGate = new SpcsUpgradeGate(Console, JsonEnvelope, Logger);
        // Arguments: the display name, the error code, a status fetcher that retargets the status
        // to a dev build, the auto-update and prompt flags, the upgrade delegate, and the update
        // command shown as a hint.
        var upgradeCheckResult = await spcsGate.CheckAndUpgradeAsync(
            "Data Migration Service",
            "DMG0021",
            async () =>
            {
                var status = await _orchestratorSnowflakeService.GetStatusAsync(
                    ResolvedSnowflakeCredentials, cancellationToken);

                return await _devChannelSpcsSetupHelper.TargetDevBuildAsync(status, cancellationToken);
            },
            autoUpdateDisabled,
            skipPrompt,
            onUpgradeStarting => _orchestratorSnowflakeService.UpgradeIfNeededAsync(
                ResolvedSnowflakeCredentials,
                onUpgradeStarting: onUpgradeStarting,
                cancellationToken: cancellationToken),
            "scai data orchestrator update");

        if (!upgradeCheckResult.Ok)
        {
            // Only the error of the gate result is carried over into a plain Result failure.
            return Result.Failure(upgradeCheckResult.Error);
        }

        // Data is taken to be non-null once the gate reports Ok.
        var outcome = upgradeCheckResult.Data!;

        // After an upgrade, the service is reported as already started, so this branch returns
        // without calling ResumeAsync.
        if (outcome.WasUpgraded)
        {
            if (JsonEnvelope.IsActive)
            {
                JsonEnvelope.SetResult(new
                {
                    success = true,
                    resumed = true,
                    upgraded = true,
                    updateSkipped = false,
                    previousVersion = outcome.DeployedVersion,
                    currentVersion = outcome.TargetVersion,
                    newImageTag = outcome.CurrentVersion,
                    connection = ResolvedDataIdentity(SnowConvertMetadata.MigrationSchema),
                });
            }
            else
            {
                Console.SuccessPanel($"Upgraded and started Data Migration Service ({SpcsUpgradeGate.FormatVersion(outcome.CurrentVersion)}).");
                Console.Spacing();
            }
            return Result.Success();
        }

        // No upgrade required: resume the service.
        var result = await Console.RunWithSpinnerAsync(
            "Resuming Data Migration Service...",
            () => _orchestratorSnowflakeService.ResumeAsync(ResolvedSnowflakeCredentials, cancellationToken));

        // A failed resume is logged and mapped to an error code. A null error becomes "Unknown
        // error", so the message parameter is never null.
        if (!result.Ok)
        {
            Logger.LogError("Failed to resume Data Migration Service: {Error}", result.Error);
            return Result.Failure("DMG0021", ("message", result.Error ?? "Unknown error"));
        }

        // The JSON result reports whether an update was available or skipped, even though no
        // upgrade took place.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new
            {
                success = true,
                upgraded = false,
                updateAvailable = outcome.UpdateAvailable,
                updateSkipped = outcome.UpgradeSkipped,
                currentVersion = outcome.DeployedVersion,
                targetVersion = outcome.TargetVersion,
                connection = ResolvedDataIdentity(SnowConvertMetadata.MigrationSchema),
            });
        }
        else
        {
            Console.SuccessPanel("Data Migration Service resumed successfully.");
            Console.Spacing();
        }

        return Result.Success();
    }

    /// <summary>
    /// All checks run before anything starts. JSON mode and the connection id are checked first,
    /// then the environment is set up, the doctor runs, and only then does the orchestrator launch.
    /// </summary>
    private async Task<Result> RunLocalOrchestratorAsync(
        DataOrchestratorStartSettings settings, CancellationToken cancellationToken)
    {
        // JSON output is accepted only together with --detach. A foreground JSON run fails here,
        // before any setup work.
        if (JsonEnvelope.IsActive && !settings.Detach)
        {
            return Result.Failure("DMG0031");
        }

        // The connection id is needed later as the registry key, for the pid file path and for the
        // orchestrator itself.
        if (!HasResolvedSnowflakeConnectionId)
        {
            return Result.Failure("DMG0009");
        }

        // The group this instance serves: explicit affinity > project dew_configuration.toml >
        // project default affinity > none (serve every affinity).
        var affinity = LocalOrchestratorAffinity.Resolve(
            settings.Affinity, _dewService.ResolveConfig(null), ProjectMetadata);

        Console.CliHeader("Start Local Orchestrator");
        Console.Spacing();
        // The config table shows the affinity resolved above, not the raw option, so the user sees
        // which group this instance will claim.
        DataIdentitySection.WriteConfigTable(Console, ResolvedDataIdentity(SnowConvertMetadata.MigrationSchema, affinity: affinity));
        Console.Spacing();

        // Pip output is streamed into the install activity, and the auto-update policy controls
        // whether the environment may update.
        var setupResult = await Console.RunWithInstallActivityAsync(
            "Setting up Python environment for the data orchestrator...",
            onPipOutput => _orchestratorService.EnsureEnvironmentAsync(
                _autoUpdatePolicy.IsDisabled(),
                onPipOutput: onPipOutput));

        if (!setupResult.Ok)
        {
            return setupResult;
        }

        Console.Success("Data Orchestrator python environment is ready.");
        Console.Spacing();

        // --skip-doctor substitutes an empty list, so the Fail check below cannot trigger.
        var checks = settings.SkipDoctor
            ? Array.Empty<DoctorCheck>()
            : await RunDoctorAsync(cancellationToken);
        // Only Fail blocks the start; warnings pass. For example, grants checks that return
        // Warning, together with one passing orchestrator check, still let the start go ahead.
        if (checks.Any(c => c.Status == DoctorCheckStatus.Fail))
        {
            DoctorChecksHelpers.LogFailedChecks(Logger, checks);
            return Result.Failure(
                "DR0006",
                DoctorChecksHelpers.FormatFailedChecks(checks));
        }

        // The detached path does its own registration with the child's pid, and it never reaches
        // the foreground registration below.
        if (settings.Detach)
        {
            return await StartDetachedOrchestratorAsync(settings, affinity, cancellationToken);
        }

        var (foreground, stdErrHandler) = Console.ForegroundStreamHandlers();

        var metadataDatabase = SnowConvertMetadata.DatabaseName;
        // Registration happens before the foreground run, and the finally block removes the entry
        // whether the run succeeds, fails, is cancelled or throws.
        _localProcessRegistry.Register(LocalProcessKind.Orchestrator, ResolvedSnowflakeConnectionId, metadataDatabase, affinity);

        try
        {
            // The callback prints the ready message once the first workflow cycle has completed,
            // while the run keeps going until cancellation or exit.
            return await _orchestratorService.RunForegroundAsync(
                ResolvedSnowflakeConnectionId,
                foreground,
                stdErrHandler,
                affinity,
                () => Console.Success("Data Migration Orchestrator is ready: its first workflow cycle completed."),
                cancellationToken);
        }
        finally
        {
            _localProcessRegistry.Unregister(LocalProcessKind.Orchestrator, ResolvedSnowflakeConnectionId, metadataDatabase, affinity);
        }
    }

    /// <summary>
    /// Launches the orchestrator in the background, waits until it reports ready or times out, then
    /// registers its pid and prints how to stop it.
    /// </summary>
    private async Task<Result> StartDetachedOrchestratorAsync(
        DataOrchestratorStartSettings settings, string affinity, CancellationToken cancellationToken)
    {
        var metadataDatabase = SnowConvertMetadata.DatabaseName;
        // The pid file path is built from the same connection, database and affinity values as the
        // registry key, so separate affinities get separate pid files.
        var pidFilePath = DewPaths.GetOrchestratorPidFilePath(ResolvedSnowflakeConnectionId, metadataDatabase, affinity);

        // Both the spinner text and the wait limit come from EffectiveReadyTimeoutSeconds; for
        // example, omitting --ready-timeout gives a 120-second wait.
        var result = await Console.RunWithSpinnerAsync(
            DataEnvironmentSetup.OrchestratorDetachedWaitingMessage(settings.EffectiveReadyTimeoutSeconds),
            () => _orchestratorService.StartDetachedAsync(
                ResolvedSnowflakeConnectionId,
                pidFilePath,
                TimeSpan.FromSeconds(settings.EffectiveReadyTimeoutSeconds),
                affinity,
                cancellationToken));

        if (!result.Ok)
        {
            return Result.Failure(result.Error!);
        }

        var detached = result.Data!;
        // The entry is registered with the pid only after the process reports ready. There is no
        // unregister here, because the process keeps running after this command returns.
        _localProcessRegistry.Register(
            LocalProcessKind.Orchestrator, ResolvedSnowflakeConnectionId, metadataDatabase, affinity, pid: detached.Pid);

        // The hint includes --affinity only when the user passed one explicitly. An affinity
        // resolved from the config or the project leaves the hint without it.
        var stopHint = string.IsNullOrWhiteSpace(settings.Affinity)
            ? "scai data orchestrator stop --local"
            : $"scai data orchestrator stop --local --affinity '{affinity}'";

        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new
            {
                success = true,
                started = true,
                ready = true,
                pid = detached.Pid,
                logPath = detached.LogPath,
                pidFile = pidFilePath,
                stopCommand = stopHint,
                connection = ResolvedDataIdentity(SnowConvertMetadata.MigrationSchema, affinity: affinity),
            });

            return Result.Success();
        }

        Console.Success(DataEnvironmentSetup.OrchestratorDetachedReadyMessage(detached.Pid));
        Console.InfoLine("Log", detached.LogPath);
        Console.InfoLine("Stop it with", stopHint);
        Console.Spacing();

        return Result.Success();
    }

    /// <summary>
    /// Collects the orchestrator checks, the Snowflake grants checks and an SPCS-conflict warning
    /// in one list, and prints them compactly if there are any.
    /// </summary>
    private async Task<IReadOnlyList<DoctorCheck>> RunDoctorAsync(CancellationToken cancellationToken)
    {
        var checks = await Console.RunWithSpinnerAsync("Running doctor checks...", async () =>
        {
            var allChecks = new List<DoctorCheck>();

            var orchestratorChecks = await _orchestratorService.RunDoctorAsync(
                ResolvedSnowflakeConnectionId, null, cancellationToken: cancellationToken);
            // A null result from the orchestrator doctor is treated as an empty list.
            allChecks.AddRange(orchestratorChecks ?? []);

            // The grants and SPCS checks need credentials, so without them only the orchestrator
            // checks are returned.
            if (ResolvedSnowflakeCredentials is not null)
            {
                // Missing grants are reported as warnings here and never fail the doctor.
                var grantsChecks = await DoctorChecksHelpers.RunSnowflakeGrantsChecksAsync(
                    ResolvedSnowflakeCredentials, _databaseOperationsFactory, Logger, cancellationToken,
                    DoctorCheckStatus.Warning);
                allChecks.AddRange(grantsChecks);

                var spcsStatus = await _orchestratorSnowflakeService.GetStatusAsync(
                    ResolvedSnowflakeCredentials, cancellationToken);

                // The service name is the metadata database and the migration schema joined with a
                // dot, for example "DB.SCHEMA".
                var serviceName = $"{SnowConvertMetadata.DatabaseName}.{SnowConvertMetadata.MigrationSchema}";
                // This returns null when the SPCS status shows no conflict, so a warning is added
                // only when one is found.
                var spcsConflict = DoctorChecksHelpers.BuildLocalOrchestratorSpcsConflictWarning(spcsStatus, serviceName);

                if (spcsConflict is not null)
                {
                    allChecks.Add(spcsConflict);
                }
            }

            return allChecks;
        });

        // Nothing is written when no checks came back.
        if (checks.Count > 0)
        {
            _doctorWriter.WriteCompactChecks(checks);
        }

        return checks;
    }
}
