/*
 * Sets up the Data Migration Service on Snowcpark Container Services for one compute pool. The
 * command checks its inputs, looks up any existing service and lets a setup gate decide whether to
 * exit early, recreate or set up fresh. It then runs the grants checks, makes sure the compute
 * pool is resumed and drops the old service when recreating. Next it resolves the image, starts
 * the service, waits until it runs, and waits for the schema table and orchestrator readiness. The
 * credentials resolved by the base class feed every service call, and JsonEnvelope.IsActive picks
 * between a JSON result and console output at each reporting step.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Commands.Data.Doctor;
using Snowflake.SnowConvert.Cli.Commands.Data.Workflow.Config;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Services.DevChannel;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Constants;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Orchestrator;

/// <summary>
/// Settings for the orchestrator setup command
/// </summary>
[ExcludeFromCodeCoverage]
public class DataOrchestratorSetupSettings : SnowflakeConnectionSettings, ISnowflakeCredentialOverrideSettings
{
    /// <summary>
    /// Required by the parser, but an empty or whitespace value still reaches execution, which
    /// rejects it with DMG0004.
    /// </summary>
    [CommandOption("-p|--compute-pool")]
    [System.ComponentModel.Description("Name of the compute pool that the Data Migration Service will run on")]
    public required string ComputePool { get; set; }

    /// <summary>
    /// Redeclared as an override so that this command gives the option its own -c alias and
    /// description.
    /// </summary>
    [CommandOption("-c|--connection <CONNECTION>")]
    [System.ComponentModel.Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    /// <summary>
    /// The command never reads this property directly; the warehouse it uses comes from
    /// ResolvedSnowflakeCredentials, which the base class resolves.
    /// </summary>
    [CommandOption("--warehouse <WAREHOUSE>")]
    [System.ComponentModel.Description("Warehouse to use. Overrides the value specified for the Snowflake connection.")]
    public string? Warehouse { get; set; }

    [CommandOption("--role <ROLE>")]
    [System.ComponentModel.Description("Role to use. Overrides the value specified for the Snowflake connection.")]
    public string? Role { get; set; }

    /// <summary>
    /// A blank value is reported as null in the JSON results; the raw value goes to image
    /// resolution and to the recreate hint.
    /// </summary>
    [CommandOption("--custom-image")]
    [System.ComponentModel.Description("Custom container image path to use instead of auto-resolving the latest. Format: /db/schema/repo/image_name:tag")]
    public string? CustomImage { get; set; }

    /// <summary>
    /// Passed as-is to StartServiceIfNeededAsync and into the recreate command hint.
    /// </summary>
    [CommandOption("--worker-service-name <SERVICE_NAME>")]
    [System.ComponentModel.Description("Name of the Data Exchange Worker SPCS service the orchestrator suspends on idle shutdown. Must match the name used for 'scai data worker setup --service-name'. Sanitized to a safe SQL identifier and uppercased. Defaults to DATA_EXCHANGE_WORKER_SERVICE. Pass again with --yes when recreating an existing orchestrator service.")]
    public string? WorkerServiceName { get; set; }

    /// <summary>
    /// Forwarded to EnsureComputePoolResumedAsync, which decides whether a suspended pool is
    /// resumed or reported as an error.
    /// </summary>
    [CommandOption("--resume-compute-pool")]
    [System.ComponentModel.Description("Resume the compute pool before setting up the service if it is suspended. Without this, a suspended pool fails setup with guidance to re-run with this flag.")]
    [System.ComponentModel.DefaultValue(false)]
    public bool ResumeComputePool { get; set; }

    /// <summary>
    /// Forwarded to the setup gate, which uses it together with the existing service status to
    /// decide whether to prompt.
    /// </summary>
    [CommandOption("-y|--yes")]
    [System.ComponentModel.Description("Skip the confirmation prompt.")]
    [System.ComponentModel.DefaultValue(false)]
    public bool Yes { get; set; }

    /// <summary>
    /// These explicit members return null, so this command offers no schema or database override on
    /// the resolved credentials.
    /// </summary>
    string? ISnowflakeCredentialOverrideSettings.Schema => null;
    string? ISnowflakeCredentialOverrideSettings.Database => null;
}

/// <summary>
/// Sets up the SPCS service for data migration orchestration
/// </summary>
public class DataOrchestratorSetupCommand(
    CommandDependencies dependencies,
    DevChannelSpcsSetupHelper devChannelSpcsSetupHelper,
    IOrchestratorSnowflakeService orchestratorService,
    IDatabaseOperationsFactory databaseOperationsFactory,
    IDoctorResultWriter doctorWriter)
    : SnowflakeSimpleCommandBase<DataOrchestratorSetupSettings>(dependencies)
{
    protected override string CommandName => "OrchestratorSetup";

    /// <summary>
    /// No project is required, so the command works without a loaded project.
    /// </summary>
    protected override bool RequiresProject => false;

    /// <summary>
    /// Runs the setup steps in order and stops at the first failing step, returning that step's
    /// Result. Grants checks and the final schema and readiness waits do not produce failures here.
    /// </summary>
    protected override async Task<Result> ExecuteCommandAsync(CommandContext context, DataOrchestratorSetupSettings settings, CancellationToken cancellationToken)
    {
        // The pool name is checked before any Snowflake call, so a missing value fails fast with
        // DMG0004.
        if (string.IsNullOrWhiteSpace(settings.ComputePool))
        {
            return Result.Failure("DMG0004");
        }

        // The warehouse comes from the resolved credentials, so a --warehouse override only counts
        // through them. Null credentials or a connection without a warehouse both give DMG0008.
        var resolvedWarehouse = ResolveWarehouse();
        if (string.IsNullOrWhiteSpace(resolvedWarehouse))
        {
            return Result.Failure("DMG0008");
        }
        var warehouse = resolvedWarehouse;

        // The header is printed only in console mode, so it does not mix with JSON output.
        if (!JsonEnvelope.IsActive)
        {
            DataSetupConsole.WriteSetupHeader(
                Console, "Cloud Data Migration Setup", settings.ComputePool, warehouse, settings.CustomImage,
                DataConnectionIdentity.For(ResolvedSnowflakeConnectionId, null, SnowConvertMetadata.MigrationSchema));
        }

        // Fetches the current service status behind a spinner, then passes it through the
        // dev-image drift clearing. The result is used later by the gate, the drop message, the
        // target version and both JSON results.
        var existingStatus = devChannelSpcsSetupHelper.ClearVersionDriftForDevImages(await Console.RunWithSpinnerAsync(
            "Checking for an existing Data Migration Service...",
            () => orchestratorService.GetStatusAsync(ResolvedSnowflakeCredentials, cancellationToken)));

        // The gate looks at the status and --yes and returns ExitEarly, Recreate or a go-ahead.
        // The EarlyExitJson delegate builds the payload used when setup stops early; it reports
        // RecreateRequired as true along with the deployed and target versions.
        var gateDecision = new SpcsSetupGate(Console, JsonEnvelope).Evaluate(
            existingStatus, settings.Yes,
            new SpcsSetupContext(
                ServiceLabel: "Data Migration Service",
                AlreadyDeployedMessage: "A Data Migration Service is already deployed. Its image is fixed when the service is created, so setup will not change the running service.",
                EarlyExitJson: () => new CloudDataSetupJsonResult(
                    settings.ComputePool,
                    warehouse,
                    string.IsNullOrWhiteSpace(settings.CustomImage) ? null : settings.CustomImage,
                    false,
                    DataConnectionIdentity.For(ResolvedSnowflakeConnectionId, null, SnowConvertMetadata.MigrationSchema),
                    false,
                    false,
                    true,
                    RecreateRequired: true,
                    existingStatus.DeployedVersion,
                    existingStatus.TargetVersion)));

        // Stopping early is treated as success, not as an error.
        if (gateDecision == SpcsSetupGate.Decision.ExitEarly)
        {
            return Result.Success();
        }

        // When true, this flag triggers the drop further down and picks the recreated message and
        // the Recreated value in the JSON result.
        var recreating = gateDecision == SpcsSetupGate.Decision.Recreate;

        // The grants checks only print what they find and return nothing, so setup goes on
        // whatever they report.
        await RunGrantsChecksAsync(cancellationToken);

        // Done before any drop or start, so a pool that stays suspended fails setup while the
        // existing service is still in place. DMG0007 is the error code this helper uses on
        // failure.
        var resumeResult = await DataEnvironmentSetup.EnsureComputePoolResumedAsync(
            orchestratorService,
            Console,
            ResolvedSnowflakeCredentials,
            settings.ComputePool,
            settings.ResumeComputePool,
            "DMG0007",
            cancellationToken);
        if (!resumeResult.Ok)
        {
            return resumeResult;
        }

        if (recreating)
        {
            // StopAsync with drop set to true removes the old service before
            // StartServiceIfNeededAsync runs. A failure is logged and returned as DMG0007, with
            // "Unknown error" used when no message is given.
            var dropResult = await Console.RunWithSpinnerAsync(
                SpcsUpgradeGate.FormatRecreateStartingMessage("Data Migration Service", existingStatus),
                () => orchestratorService.StopAsync(
                    ResolvedSnowflakeCredentials,
                    drop: true,
                    cancellationToken));
            if (!dropResult.Ok)
            {
                Logger.LogError(
                    "Failed to drop Data Migration Service for recreate: {Error}",
                    dropResult.Error);
                return Result.Failure(
                    "DMG0007",
                    ("message", dropResult.Error ?? "Unknown error"));
            }
        }

        // Resolves the image to deploy from --custom-image, with "data-migration-orchestrator"
        // given as the dev image name. On failure the helper's error is returned as it is.
        var customImageResult = await Console.ResolveCustomImageForSetupWithSpinnerAsync(
            devChannelSpcsSetupHelper,
            "Preparing Data Migration Service image...",
            settings.CustomImage,
            devImageName: "data-migration-orchestrator",
            ResolvedSnowflakeConnectionId,
            ResolvedSnowflakeCredentials,
            cancellationToken);
        if (!customImageResult.Ok)
        {
            return Result.Failure(customImageResult.Error);
        }
        var customImage = customImageResult.Data;
        // The version reported after setup is derived from the resolved image and the status's
        // target version. It is used in the recreated message and in the JSON result.
        var recreatedVersion = SpcsUpgradeGate.ResolveSetupTargetVersion(customImage, existingStatus.TargetVersion);

        // Starts the service with the pool, the resolved warehouse and image, and the worker
        // service name. A failure is logged and mapped to DMG0007.
        var startResult = await Console.RunWithSpinnerAsync("Starting Data Migration Service...",
            () => orchestratorService.StartServiceIfNeededAsync(
                ResolvedSnowflakeCredentials,
                settings.ComputePool,
                warehouse,
                customImage,
                settings.WorkerServiceName,
                cancellationToken));

        if (!startResult.Ok)
        {
            Logger.LogError("Failed to start Data Migration Service: {Error}", startResult.Error);
            return Result.Failure("DMG0007", ("message", startResult.Error ?? "Unknown error"));
        }

        // The gate supplies the timeout, poll interval and progress callback, and the delegate
        // forwards them to WaitForServiceRunningAsync. If the service does not reach running, the
        // result uses DMG0070 and carries the recreate command built from these settings.
        var readyResult = await SpcsServiceRunningGate.WaitAsync(
            Console,
            Logger,
            serviceDisplayName: "Data Migration Service",
            notRunningError: "DMG0070",
            recreateCommand: RecreateCommand(settings),
            waitForRunning: (timeout, pollInterval, onProgress) =>
                orchestratorService.WaitForServiceRunningAsync(
                    ResolvedSnowflakeCredentials,
                    timeout: timeout,
                    pollInterval: pollInterval,
                    onProgress: onProgress,
                    cancellationToken: cancellationToken));
        if (!readyResult.Ok)
        {
            return readyResult;
        }

        if (!JsonEnvelope.IsActive)
        {
            // The message changes with recreating: a recreate reports the derived version, and a
            // fresh setup gets a plain started message.
            Console.Success(recreating
                ? SpcsUpgradeGate.FormatRecreatedMessage("Data Migration Service", recreatedVersion)
                : "Data Migration Service started successfully.");
            Console.Warning("Remember to stop the data service when it is no longer needed: scai data orchestrator stop");
            Console.Spacing();
        }

        // Waits for the workflow table in the migration schema. The lambda returns true only so
        // that the spinner helper has a result value, and that value is thrown away.
        await Console.RunWithSpinnerAsync(
            $"Waiting for {SnowConvertMetadata.MigrationSchema} schema to be available...",
            async () =>
            {
                await orchestratorService.WaitForWorkflowTableReadyAsync(ResolvedSnowflakeCredentials, cancellationToken);
                return true;
            });

        // Waits for the orchestrator itself to report ready. Its outcome is not checked, so the
        // command still reports success afterwards.
        await DataEnvironmentSetup.WaitForOrchestratorReadyAsync(
            Console,
            () => orchestratorService.WaitForReadyAsync(
                ResolvedSnowflakeCredentials, cancellationToken));

        if (JsonEnvelope.IsActive)
        {
            // The success payload sets AlreadyDeployed and RecreateRequired to false, and reports
            // the previously deployed version next to the recreated version.
            var json = new CloudDataSetupJsonResult(
                settings.ComputePool,
                warehouse,
                string.IsNullOrWhiteSpace(settings.CustomImage) ? null : settings.CustomImage,
                true,
                DataConnectionIdentity.For(ResolvedSnowflakeConnectionId, null, SnowConvertMetadata.MigrationSchema),
                true,
                Recreated: recreating,
                AlreadyDeployed: false,
                RecreateRequired: false,
                existingStatus.DeployedVersion,
                recreatedVersion);
            JsonEnvelope.SetResult(json);
        }
        else
        {
            Console.SuccessPanel("Cloud data migration infrastructure is ready.");
            Console.Spacing();
        }

        return Result.Success();
    }

    /// <summary>
    /// Runs the Snowflake grants doctor checks and prints any results in compact form.
    /// </summary>
    private async Task RunGrantsChecksAsync(CancellationToken cancellationToken)
    {
        // In JSON mode, or without resolved credentials, the checks are skipped entirely, so
        // nothing is printed there.
        if (JsonEnvelope.IsActive || ResolvedSnowflakeCredentials is null)
        {
            return;
        }

        // Runs the Snowflake grants checks behind a spinner, passing DoctorCheckStatus.Warning to
        // the helper.
        var checks = await Console.RunWithSpinnerAsync(
            "Running doctor checks...",
            () => DoctorChecksHelpers.RunSnowflakeGrantsChecksAsync(
                ResolvedSnowflakeCredentials,
                databaseOperationsFactory,
                Logger,
                cancellationToken,
                DoctorCheckStatus.Warning));

        // Only a non-empty list of checks is written, in compact form.
        if (checks.Count > 0)
        {
            doctorWriter.WriteCompactChecks(checks);
        }
    }

    /// <summary>
    /// Returns the warehouse from the resolved credentials.
    /// </summary>
    private string? ResolveWarehouse()
    {
        // Gives null when the credentials are unresolved as well as when they carry no warehouse.
        return ResolvedSnowflakeCredentials?.Warehouse;
    }

    /// <summary>
    /// Builds the orchestrator setup command line for the same pool, adding --worker-service-name
    /// and --custom-image from the current settings. The readiness gate shows it when the service
    /// fails to reach running.
    /// </summary>
    private static string RecreateCommand(DataOrchestratorSetupSettings settings) =>
        SpcsSetupRecreateCommand.ForOrchestrator(settings.ComputePool)
            .Option("--worker-service-name", settings.WorkerServiceName)
            .Option("--custom-image", settings.CustomImage)
            .Build();
}
