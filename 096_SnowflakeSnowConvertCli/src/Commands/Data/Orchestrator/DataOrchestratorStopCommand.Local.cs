using Snowflake.SnowConvert.Jobs.Services.Data;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Orchestrator
{
    public partial class DataOrchestratorStopCommand
    {
        /// <summary>
        /// Sends the graceful stop signal to the process named in <paramref name="pidFilePath"/> and
        /// waits up to <paramref name="exitTimeout"/> for it to exit; <paramref name="pid"/> is the
        /// process id read from the file (0 when there was none).
        /// </summary>
        private LocalPidFileStopOutcome StopByPidFile(string pidFilePath, TimeSpan exitTimeout, out int pid)
            => LocalPidFileStop.Stop(
                _fileSystem,
                _processSignaler,
                pidFilePath,
                _processSignaler.SendGracefulStop,
                exitTimeout,
                Logger,
                out pid);
    }
}
