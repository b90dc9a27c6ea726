// Miberia.Common.Tools.DebuggerExt is not in the first commit. The task engine (015 ContainerTask, 140
// WorkspaceTask) calls BreakOrWaitAttach(reason) where something unexpected happened (a row that failed,
// an item that could not be loaded) so that a developer can stop there: an attached debugger breaks, and
// when the environment variable MIBERIA_DEBUG_WAIT names the reason (or is "*"), the process waits for a
// debugger to attach first.
using System.Diagnostics;

namespace Miberia.Common.Tools;

public static class DebuggerExt
{
    /// <summary>The environment variable that lists (',' or ';' separated) the reasons to wait on.</summary>
    public const string WaitVariable = "MIBERIA_DEBUG_WAIT";

    /// <summary>How long to wait for a debugger before going on.</summary>
    public static TimeSpan WaitTimeout { get; set; } = TimeSpan.FromMinutes(5);

    /// <summary>Breaks into an attached debugger; waits for one first when <see cref="WaitVariable"/> names <paramref name="reason"/>.</summary>
    public static void BreakOrWaitAttach(string reason)
    {
        if (!Debugger.IsAttached && MustWait(reason))
        {
            Trace.TraceWarning($"{reason}: waiting for a debugger to attach to process {Environment.ProcessId}.");
            var deadline = DateTime.UtcNow + WaitTimeout;
            while (!Debugger.IsAttached && DateTime.UtcNow < deadline)
                Thread.Sleep(200);
        }
        if (Debugger.IsAttached)
            Debugger.Break();
    }

    private static bool MustWait(string reason)
    {
        var value = Environment.GetEnvironmentVariable(WaitVariable);
        if (string.IsNullOrWhiteSpace(value))
            return false;
        foreach (var item in value.Split([',', ';'], StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            if (item == "*" || string.Equals(item, reason, StringComparison.OrdinalIgnoreCase))
                return true;
        return false;
    }
}
