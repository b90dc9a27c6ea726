using System.Diagnostics;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

/// <inheritdoc />
public class ProcessSignaler : IProcessSignaler
{
    /// <summary>
    /// int.MaxValue milliseconds is the largest timeout Process.WaitForExit accepts, about 24.8
    /// days.
    /// </summary>
    private static readonly TimeSpan MaxWait = TimeSpan.FromMilliseconds(int.MaxValue);
    private readonly Func<int, bool> sendTerminate;
    private readonly Func<int, bool> sendInterrupt;

    /// <summary>Initializes a ProcessSignaler that uses the default POSIX signaling mechanism.</summary>
    public ProcessSignaler() : this(UnixProcessTree.SendTerminate, UnixProcessTree.SendInterrupt) { }

    /// <param name="sendTerminate">The POSIX mechanism used by <see cref="SendGracefulStop"/>.</param>
    /// <param name="sendInterrupt">The POSIX mechanism used by <see cref="SendInterrupt"/>; defaults to SIGINT delivery.</param>
    internal ProcessSignaler(Func<int, bool> sendTerminate, Func<int, bool>? sendInterrupt = null)
    {
        this.sendTerminate = sendTerminate;
        this.sendInterrupt = sendInterrupt ?? UnixProcessTree.SendInterrupt;
    }

    /// <inheritdoc />
    public bool IsAlive(int pid)
    {
        try
        {
            // Any failure, including a missing pid or denied access, is reported as not alive.
            using var process = Process.GetProcessById(pid);
            return !process.HasExited;
        }
        catch
        {
            return false;
        }
    }

    /// <inheritdoc />
    public ProcessSignalOutcome SendGracefulStop(int pid) => Send(pid, this.sendTerminate);

    /// <inheritdoc />
    public ProcessSignalOutcome SendInterrupt(int pid) => Send(pid, this.sendInterrupt);

    /// <inheritdoc />
    public bool WaitForExit(int pid, TimeSpan timeout)
    {
        Process process;
        try
        {
            process = Process.GetProcessById(pid);
        }
        catch (ArgumentException)
        {
            // Already gone.
            return true;
        }

        using (process)
        {
            // .NET takes an Int32 millisecond timeout — clamp into range so a large deadline
            // degrades to "wait, then report the process is still alive" rather than an
            // OverflowException at the stop call site.
            var clamped = timeout > MaxWait ? MaxWait : timeout;
            try
            {
                return process.WaitForExit(clamped);
            }
            catch (Exception ex)
            {
                // The process may have exited (and the handle been invalidated) between
                // GetProcessById and the wait.
                return HasExitedWhenWaitThrew(ex);
            }
        }
    }

    /// <summary>
    /// Whether a <c>WaitForExit()</c> failure means the process is gone (reaped between the
    /// handle check and the wait) — precisely the outcome a caller
    /// of <see cref="WaitForExit"/> checks for before escalating to a hard kill.
    /// </summary>
    internal static bool HasExitedWhenWaitThrew(Exception ex) => ex is InvalidOperationException;

    /// <summary>
    /// Common send path: normalizes "it's already gone" races into the distinct
    /// <see cref="ProcessSignalOutcome.NotRunning"/> outcome, verifies the mechanism worked on
    /// POSIX, and folds real delivery errors (permission denials and the like) into
    /// <see cref="ProcessSignalOutcome.Failed"/>.
    /// </summary>
    private static ProcessSignalOutcome Send(int pid, Func<int, bool> posixSend)
    {
        try
        {
            using var process = Process.GetProcessById(pid);
            if (process.HasExited)
            {
                return ProcessSignalOutcome.NotRunning;
            }

            // On Windows both the graceful stop and the interrupt kill the whole tree; there is no
            // gentler option here.
            if (OperatingSystem.IsWindows())
            {
                // On Windows we don't have signals. Kill the whole process tree gracefully.
                // We can't differentiate between already dead vs error with this API easily, but we catch exceptions below.
                process.Kill(entireProcessTree: true);
                return ProcessSignalOutcome.Signaled;
            }

            // On POSIX, we have to use signals.
            // The POSIX calls cannot report delivery failures — trust, then verify.
            if (posixSend(pid))
            {
                return ProcessSignalOutcome.Signaled;
            }

            // A failed send to a process that has since exited counts as NotRunning, not as a
            // failure.
            return process.HasExited ? ProcessSignalOutcome.NotRunning : ProcessSignalOutcome.Failed;
        }
        catch (ArgumentException)
        {
            return ProcessSignalOutcome.NotRunning;
        }
        catch (InvalidOperationException)
        {
            return ProcessSignalOutcome.NotRunning;
        }
        catch (Exception)
        {
            return ProcessSignalOutcome.Failed;
        }
    }
}
