/*
 * Possible outcomes when stopping a local process through its PID file.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Data;

public enum LocalPidFileStopOutcome
{
    NoPidFile,
    Unreadable,
    Stale,
    Stopped,
    StillRunning,
    AlreadyExited,
    Failed,
}
