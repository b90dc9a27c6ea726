/*
 * Stops the data migration orchestrator along one of two paths chosen by --local. The local path
 * resolves an affinity and looks for a PID file keyed by the resolved connection, the metadata
 * database name and that affinity. It retries without the affinity when no file exists, then turns
 * the StopByPidFile outcome into a console or JSON report. The cloud path asks the orchestrator
 * service to suspend or drop the SPCS service with the resolved credentials and reports either
 * success or a DMG0012 failure. Console output is skipped whenever the JSON envelope is active,
 * and the envelope receives the result instead.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Console;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Constants;
using Snowflake.SnowConvertDesktop.Common.Utils;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Orchestrator
{
    /// <summary>
    /// Stop Data Migration Orchestrator service command.
    /// Suspends or drops the orchestrator service.
    /// </summary>
    public partial class DataOrchestratorStopCommand : SnowflakeSimpleCommandBase<DataOrchestratorStopSettings>
    {
        /// <summary>
        /// Used only on the cloud path to suspend or drop the service.
        /// </summary>
        private readonly IOrchestratorSnowflakeService _orchestratorService;
        private readonly IFileSystemService _fileSystem;
        private readonly IProcessSignaler _processSignaler;
        /// <summary>
        /// Supplies the dew config whose affinity is the second fallback in local affinity
        /// resolution.
        /// </summary>
        private readonly IDewService _dewService;

        public DataOrchestratorStopCommand(
            CommandDependencies dependencies,
            IOrchestratorSnowflakeService orchestratorService,
            IFileSystemService fileSystem,
            IProcessSignaler processSignaler,
            IDewService dewService)
            : base(dependencies)
        {
            _orchestratorService = orchestratorService;
            _fileSystem = fileSystem;
            _processSignaler = processSignaler;
            _dewService = dewService;
        }

        /// <inheritdoc />
        protected override string CommandName => "OrchestratorStop";

        /// <summary>
        /// The orchestrator stop command does not read per-project data, so a missing
        /// metadata environment is non-fatal.
        /// </summary>
        protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.LocalMetadataOptional;

        /// <summary>
        /// The command runs without a project, so ProjectMetadata can be null when it reaches
        /// affinity resolution; Resolve reads it with a null-conditional access.
        /// </summary>
        protected override bool RequiresProject => false;

        /// <inheritdoc />
        protected override object GetTelemetryPayloadForStartedEvent(
            DataOrchestratorStopSettings settings)
            => new { JobType = "DMO", settings.Local, settings.Drop };

        /// <inheritdoc />
        protected override async Task<Result> ExecuteCommandAsync(
            global::Spectre.Console.Cli.CommandContext context,
            DataOrchestratorStopSettings settings,
            CancellationToken cancellationToken)
        {
            // Local takes precedence: when it is set, the cloud service is never contacted,
            // whatever --drop says.
            if (settings.Local)
            {
                // --drop only applies to the SPCS service; warn rather than fail.
                if (settings.Drop && !JsonEnvelope.IsActive)
                {
                    // Skipped in JSON mode so the envelope stays the only output; the local stop
                    // still goes ahead either way.
                    this.Console.Warning("--drop has no effect with --local; it only applies to the SPCS service.");
                }

                return StopLocalOrchestrator(settings);
            }

            return await StopCloudServiceAsync(settings, cancellationToken);
        }

        /// <summary>
        /// Stops the detached local orchestrator through its PID file:
        /// 1. The PID file named with the resolved affinity.
        /// 2. If none was found and an affinity was resolved, the PID file without affinity.
        /// </summary>
        private Result StopLocalOrchestrator(DataOrchestratorStopSettings settings)
        {
            // Falls back to the empty string instead of failing, so a missing connection id does
            // not block the local stop.
            string connectionId = HasResolvedSnowflakeConnectionId ? ResolvedSnowflakeConnectionId : string.Empty;
            // Takes the first non-blank trimmed value among --affinity, the dew config's affinity
            // and the project's effective default affinity, in that order; null when all are
            // blank.
            string? affinity = LocalOrchestratorAffinity.Resolve(
                settings.Affinity,
                _dewService.ResolveConfig(null),
                ProjectMetadata);
            // An omitted --exit-timeout is turned into the effective wait here; the settings help
            // text names 30 seconds as the default.
            var exitTimeoutSeconds = LocalStopExitTimeout.EffectiveSeconds(settings.ExitTimeoutSeconds);
            var exitTimeout = TimeSpan.FromSeconds(exitTimeoutSeconds);

            // The pid written by the out parameter is used later by the StillRunning and default
            // branches in their messages.
            LocalPidFileStopOutcome outcome =
                StopByPidFile(DewPaths.GetOrchestratorPidFilePath(connectionId, SnowConvertMetadata.DatabaseName, affinity), exitTimeout, out int pid);

            // Example: with affinity "a1" and no PID file for it, a detached orchestrator started
            // without an affinity is still found through the unkeyed file. The retry is skipped
            // when affinity is null, because the first lookup already used the unkeyed path.
            if (outcome == LocalPidFileStopOutcome.NoPidFile && affinity != null)
            {
                outcome = StopByPidFile(
                    DewPaths.GetOrchestratorPidFilePath(connectionId, SnowConvertMetadata.DatabaseName, null),
                    exitTimeout, out pid);
            }

            // Only the default branch returns a failure built here; StillRunning is handed to
            // LocalStopConsole, and every other outcome is reported with its stopped and
            // pidFileFound flags.
            switch (outcome)
            {
                // Marked advisory because a foreground orchestrator leaves no PID file, so the
                // absence of one does not prove that nothing is running.
                case LocalPidFileStopOutcome.NoPidFile:
                    return LocalResult(
                        "No local orchestrator started with --detach was found for this connection and affinity. One running in the foreground stops with Ctrl-C in its terminal.",
                        stopped: false, pidFileFound: false,
                        advisory: true);

                // pidFileFound is true because a file existed but could not be read; like the
                // missing-file case, it is reported as advisory.
                case LocalPidFileStopOutcome.Unreadable:
                    return LocalResult(
                        "Could not read the local orchestrator PID file; the orchestrator may have already stopped.",
                        stopped: false, pidFileFound: true, advisory: true);

                // Stale means the file named a process that is no longer running; the message
                // tells the user the file was removed.
                case LocalPidFileStopOutcome.Stale:
                    return LocalResult(
                        "The local orchestrator is not running (removed a stale PID file).",
                        stopped: false, pidFileFound: true);

                case LocalPidFileStopOutcome.Stopped:
                    return LocalResult("Stopped the local orchestrator.", stopped: true, pidFileFound: true);

                // Receives the effective timeout in seconds rather than the raw option, plus the
                // command to run again.
                case LocalPidFileStopOutcome.StillRunning:
                    return LocalStopConsole.StillRunning(
                        Logger, "orchestrator", pid, exitTimeoutSeconds, "scai data orchestrator stop --local");

                case LocalPidFileStopOutcome.AlreadyExited:
                    return LocalResult(
                        "The local orchestrator had already exited.", stopped: false, pidFileFound: true);

                // Any other outcome counts as a signalling failure and returns DMG0069 with the
                // pid in its message.
                default:
                    Logger.LogError("Failed to signal local orchestrator process (pid {Pid}).", pid);
                    return Result.Failure("DMG0069", ("message", $"pid {pid}"));
            }
        }

        /// <summary>
        /// Reports a local stop outcome to the console or the JSON envelope.
        /// </summary>
        private Result LocalResult(string message, bool stopped, bool pidFileFound, bool advisory = false)
            => LocalStopConsole.Report(this.Console, JsonEnvelope, message, stopped, pidFileFound, advisory);

        /// <summary>
        /// Suspends or drops the SPCS service.
        /// </summary>
        private async Task<Result> StopCloudServiceAsync(
            DataOrchestratorStopSettings settings,
            CancellationToken cancellationToken)
        {
            // The same --drop flag chooses both the in-progress action shown here and the
            // past-tense verb shown after success.
            var action = settings.Drop ? "Dropping" : "Suspending";

            // Built from the metadata migration schema and shown both in the console config table
            // and in the JSON result.
            var identity = ResolvedDataIdentity(SnowConvertMetadata.MigrationSchema, null, null);
            if (!JsonEnvelope.IsActive)
            {
                this.Console.CliHeader("Stop Data Migration Service");
                DataIdentitySection.WriteConfigTable(this.Console, identity);
                this.Console.Spacing();
                this.Console.Status($"{action} Data Migration Service...");
            }

            // --drop is passed straight to the service, which chooses between suspending and
            // dropping.
            MaybeError<string> result = await _orchestratorService.StopAsync(
                ResolvedSnowflakeCredentials, settings.Drop, cancellationToken);

            if (!result.Ok)
            {
                Logger.LogError("Failed to stop Data Migration Service: {Error}", result.Error);
                // A null error text becomes "Unknown error", so the failure always carries a
                // message.
                return Result.Failure("DMG0012",
                    ("message", result.Error ?? "Unknown error"));
            }

            if (JsonEnvelope.IsActive)
            {
                // stopped is always true here, because every failure has already returned.
                JsonEnvelope.SetResult(new
                {
                    drop = settings.Drop,
                    stopped = true,
                    connection = identity,
                });
            }
            else
            {
                var verb = settings.Drop ? "dropped" : "suspended";
                this.Console.SuccessPanel($"Data Migration Service {verb} successfully.");
                this.Console.Spacing();
            }

            return Result.Success();
        }
    }
}
