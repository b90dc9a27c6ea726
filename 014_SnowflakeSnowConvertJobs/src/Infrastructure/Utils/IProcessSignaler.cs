namespace Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

/// <summary>
/// Process control by pid, with graceful stop and interrupt as separate signals.
/// </summary>
public interface IProcessSignaler
{
    bool IsAlive(int pid);

    /// <summary>
    /// NotRunning separates an already exited process from a signal that failed to send.
    /// </summary>
    ProcessSignalOutcome SendGracefulStop(int pid);

    ProcessSignalOutcome SendInterrupt(int pid);

    /// <summary>
    /// Waits up to <paramref name="timeout"/> for the process to exit, returning
    /// <c>true</c> if it has exited by then (or was already gone).
    /// </summary>
    bool WaitForExit(int pid, TimeSpan timeout);
}

public enum ProcessSignalOutcome
{
    Signaled,
    NotRunning,
    Failed
}
