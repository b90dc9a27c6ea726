/*
 * Stops the Data Exchange Worker, either locally or as a cloud service. ExecuteCommandAsync
 * chooses the path from --local. The local path warns that --drop is ignored and hands off to
 * StopLocalWorker. The cloud path warns that a config-file argument is ignored, then suspends or
 * drops the service through the worker service. In the cloud path, results go either to the JSON
 * envelope or to console panels, because each console write is guarded by JsonEnvelope.IsActive.
 * Settings validation delegates the --exit-timeout rule to LocalStopExitTimeout.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using System.Threading;
using Snowflake.SnowConvert.Databases.Snowflake.Models;
using Snowflake.SnowConvert.Cli.Commands.SnowflakeService;
using Snowflake.SnowConvert.Databases;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Constants;
using Spectre.Console;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Worker;

/// <summary>
/// Command to stop the Data Exchange Worker Service (suspend or drop).
/// </summary>
public partial class DataWorkerStopCommand(
    CommandDependencies dependencies,
    IWorkerSnowflakeService workerService,
    IDewService dewService,
    IFileSystemService fileSystem,
    IProcessSignaler processSignaler)
    : SnowflakeSimpleCommandBase<DataWorkerStopSettings>(dependencies)
{
    private readonly IWorkerSnowflakeService _workerService = workerService;
    private readonly IDewService _dewService = dewService;
    private readonly IFileSystemService _fileSystem = fileSystem;
    private readonly IProcessSignaler _processSignaler = processSignaler;

    protected override string CommandName => "WorkerStop";

    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.LocalMetadataOptional;

    /// <summary>
    /// With RequiresProject false, the command can run outside a project.
    /// </summary>
    protected override bool RequiresProject => false;

    /// <summary>
    /// Telemetry records only the kind and the two flags, never the service name or config path.
    /// </summary>
    protected override object GetTelemetryPayloadForStartedEvent(DataWorkerStopSettings settings) =>
        new
        {
            serviceKind = "DEW",
            local = settings.Local,
            drop = settings.Drop
        };

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        DataWorkerStopSettings settings,
        CancellationToken cancellationToken)
    {
        // --local wins over everything else, so Drop never reaches StopAsync when both flags are
        // set.
        if (settings.Local)
        {
            // Warnings are written only when JSON envelope output is off.
            if (settings.Drop && !JsonEnvelope.IsActive)
            {
                Console.Warning("--drop has no effect with --local; the local worker runs as a foreground process.");
            }
            return StopLocalWorker(settings);
        }

        // A non-blank config path is not used by the cloud path, so it only triggers a warning.
        if (!string.IsNullOrWhiteSpace(settings.ConfigFile) && !JsonEnvelope.IsActive)
        {
            Console.Warning("[CONFIG_FILE] has no effect without --local; it only identifies the local worker to stop.");
        }

        return await StopCloudWorkerAsync(settings, cancellationToken);
    }

    /// <summary>
    /// The advisory flag defaults to false. Both console and JSON reporting for the local path are
    /// delegated to LocalStopConsole.Report.
    /// </summary>
    private Result LocalResult(string message, bool stopped, bool pidFileFound, bool advisory = false) =>
        LocalStopConsole.Report(Console, JsonEnvelope, message, stopped, pidFileFound, advisory);

    private async Task<Result> StopCloudWorkerAsync(DataWorkerStopSettings settings, CancellationToken cancellationToken)
    {
        // The verb follows Drop: true gives "Dropping" here and "dropped" in the success panel,
        // while false gives "Suspending" and "suspended".
        var actionVerb = settings.Drop ? "Dropping" : "Suspending";

        // The same resolved identity is shown in the config table and returned as the JSON target.
        var identity = ResolvedDataIdentity(SnowConvertMetadata.MigrationSchema, null, null);
        if (!JsonEnvelope.IsActive)
        {
            Console.CliHeader("Stop Data Exchange Worker Service");
            DataIdentitySection.WriteConfigTable(Console, identity);
            Console.Spacing();
            Console.Status($"{actionVerb} Data Exchange Worker Service...");
        }

        // settings.ServiceName may be null and is passed unchanged. Drop selects between dropping
        // and suspending inside the service call.
        var stopResult = await _workerService.StopAsync(ResolvedSnowflakeCredentials, settings.ServiceName, settings.Drop, cancellationToken);

        if (!stopResult.Ok)
        {
            Logger.LogError("Failed to stop Data Exchange Worker Service: {Error}", stopResult.Error);

            // A failed stop maps to code DMG0024. A null error text becomes "Unknown error".
            return Result.Failure("DMG0024", ("message", stopResult.Error ?? "Unknown error"));
        }

        if (JsonEnvelope.IsActive)
        {
            // On success, conversionReady is always reported as true, alongside the drop flag and
            // the target identity.
            JsonEnvelope.SetResult(new
            {
                drop = settings.Drop,
                conversionReady = true,
                target = identity
            });
        }
        else
        {
            var actionPastTense = settings.Drop ? "dropped" : "suspended";
            Console.SuccessPanel($"Data Exchange Worker Service {actionPastTense} successfully.");
            Console.Spacing();
        }

        return Result.Success();
    }
}

/// <summary>
/// Settings for the data exchange worker stop command.
/// </summary>
[ExcludeFromCodeCoverage]
public class DataWorkerStopSettings : SnowflakeConnectionSettings, ISnowflakeCredentialOverrideSettings
{
    /// <summary>
    /// Only the description defines how the local stop is signalled. This class just exposes the
    /// flag.
    /// </summary>
    [CommandOption("--local")]
    [Description("Stop the local worker process instead of the SPCS service. Sends a graceful shutdown signal to the worker started with the same config (SIGTERM on macOS/Linux). Pass the same [CONFIG_FILE] used to start it, or omit to use the project default.")]
    [DefaultValue(false)]
    public bool Local { get; set; }

    [CommandArgument(0, "[CONFIG_FILE]")]
    [Description("Path to the configuration file for the data exchange worker.")]
    public string? ConfigFile { get; set; } = null;

    /// <summary>
    /// The value is nullable. The 30-second default is stated by the description and is not set
    /// here.
    /// </summary>
    [CommandOption("--exit-timeout <SECONDS>")]
    [Description("With --local: how long to wait for the process to exit after the stop signal before failing with it still running. Defaults to 30.")]
    public int? ExitTimeoutSeconds { get; set; }

    [CommandOption("--drop")]
    [Description("Drop the service instead of suspending it. Suspending is the default behavior.")]
    [DefaultValue(false)]
    public bool Drop { get; set; }

    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    [CommandOption("--warehouse <WAREHOUSE>")]
    [Description("Warehouse to use. Overrides the value specified for the Snowflake connection.")]
    public string? Warehouse { get; set; }

    [CommandOption("--role <ROLE>")]
    [Description("Role to use. Overrides the value specified for the Snowflake connection.")]
    public string? Role { get; set; }

    /// <summary>
    /// Null by default. The description's default service name is applied outside this class.
    /// </summary>
    [CommandOption("--service-name <SERVICE_NAME>")]
    [Description("Name of the Data Exchange Worker SPCS service to act on, so multiple workers can coexist in one account. Sanitized to a safe SQL identifier and uppercased. Defaults to DATA_EXCHANGE_WORKER_SERVICE.")]
    public string? ServiceName { get; set; } = null;

    /// <summary>
    /// Validation depends on Local and ExitTimeoutSeconds together, so the timeout is checked in
    /// the context of --local.
    /// </summary>
    public override ValidationResult Validate()
    {
        return LocalStopExitTimeout.Validate(Local, ExitTimeoutSeconds);
    }

    /// <summary>
    /// Schema and Database are reported as null through the override interface, so this command
    /// supplies no schema or database override.
    /// </summary>
    string? ISnowflakeCredentialOverrideSettings.Schema => null;
    string? ISnowflakeCredentialOverrideSettings.Database => null;
}
