/*
 * Stops the detached local worker that belongs to a resolved data worker config, then turns the
 * outcome of the PID-file stop into a command result. The config path selects which PID file is
 * read. The effective timeout limits how long the command waits after the graceful stop signal.
 * The pid returned by the stop call is used in the still-running and failure paths.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Worker;

public partial class DataWorkerStopCommand
{
    /// <summary>
    /// Stops the detached local worker started from the same config: its PID file is keyed by the
    /// resolved config path ([CONFIG_FILE], or the project default when omitted).
    /// </summary>
    private Result StopLocalWorker(DataWorkerStopSettings settings)
    {
        var dewConfig = _dewService.ResolveConfig(settings.ConfigFile);
        // The seconds are computed once so the wait and the still-running message report the same
        // timeout.
        var exitTimeoutSeconds = LocalStopExitTimeout.EffectiveSeconds(settings.ExitTimeoutSeconds);

        // The pid comes back through the out parameter whatever the outcome, so the switch arms
        // below can use it.
        LocalPidFileStopOutcome outcome = LocalPidFileStop.Stop(
            _fileSystem,
            _processSignaler,
            DewPaths.GetWorkerPidFilePath(dewConfig.Path),
            _processSignaler.SendGracefulStop,
            TimeSpan.FromSeconds(exitTimeoutSeconds),
            Logger,
            out int pid);

        switch (outcome)
        {
            // A foreground worker leaves no PID file, so finding none does not prove nothing runs.
            case LocalPidFileStopOutcome.NoPidFile:
                return LocalResult(
                    "No local worker started with --detach was found for this config. One running in the foreground stops with Ctrl-C in its terminal.",
                    stopped: false, pidFileFound: false, advisory: true);

            // Unlike a missing file, an unreadable PID file sets pidFileFound to true while
            // staying advisory.
            case LocalPidFileStopOutcome.Unreadable:
                return LocalResult(
                    "Could not read the local worker PID file; the worker may have already stopped.",
                    stopped: false, pidFileFound: true, advisory: true);

            // A stale PID file is reported without the advisory flag, because the stop call has
            // already settled the state by removing the file.
            case LocalPidFileStopOutcome.Stale:
                return LocalResult(
                    "The local worker is not running (removed a stale PID file).",
                    stopped: false, pidFileFound: true);

            case LocalPidFileStopOutcome.Stopped:
                return LocalResult("Stopped the local worker.", stopped: true, pidFileFound: true);

            // The still-running case is handed to the shared console helper with the pid and the
            // same timeout seconds that bounded the wait.
            case LocalPidFileStopOutcome.StillRunning:
                return LocalStopConsole.StillRunning(
                    Logger, "worker", pid, exitTimeoutSeconds, LocalStopCommands.Worker);

            case LocalPidFileStopOutcome.AlreadyExited:
                return LocalResult(
                    "The local worker had already exited.", stopped: false, pidFileFound: true);

            // Every outcome not listed above is treated as a signalling failure: the pid is logged
            // and a failure result is returned.
            default:
                Logger.LogError("Failed to signal local worker process (pid {Pid}).", pid);
                return Result.Failure(ScErrors.DataMigration.WorkerLocalSignalFailed, ("message", $"pid {pid}"));
        }
    }
}
