    using System.Diagnostics;

    namespace Snowflake.SnowConvert.Jobs.Controller;

    /// <summary>
    /// Utility functions for making code-processor failures easier to understand.
    /// </summary>
    internal static class ProcessFailureHints
    {
        /// <summary>
        /// Exit code produced when the operating system terminates a process with SIGKILL
        /// (128 + the SIGKILL signal number).
        /// </summary>
        internal const int SigKillExitCode = 137;

        /// <summary>
        /// Hint appended to the failure message when the operating system killed the process.
        /// </summary>
        internal const string KilledBySystemHint =
            "The operating system killed the code processor (SIGKILL), most likely because the machine ran out of memory. " +
            "Convert less code at a time, for example the ETL packages separately from the SQL files, " +
            "or close other applications to free memory, then try again.";

        /// <summary>
        /// Returns true when a process exited with SIGKILL even though the host did not
        /// kill it itself. On POSIX systems this almost always means the operating system's
        /// out-of-memory killer terminated the process.
        /// </summary>
        internal static bool WasKilledBySystem(int exitCode, bool killedByScai, bool isWindows)
        {
            // Windows does not report signals as 128 + n, so exit code 137 there carries no
            // SIGKILL meaning; a kill issued by the host is excluded so that cancellation is not
            // blamed on memory.
            return exitCode == SigKillExitCode && !killedByScai && !isWindows;
        }

        /// <summary>
        /// Appends an actionable hint to the failure message when the process was killed
        /// by the operating system (typically because the machine ran out of memory).
        /// </summary>
        internal static string WithKilledBySystemHint(string message, int exitCode, bool killedByScai)
        {
            // Decided at call time rather than passed in, so the public helper always reflects the
            // current OS.
            var onWindows = OperatingSystem.IsWindows();
            if (!WasKilledBySystem(exitCode, killedByScai, onWindows))
                return message;
            return message + " " + KilledBySystemHint;
        }

        /// <summary>
        /// Kills the process together with all of its child processes.
        /// </summary>
        internal static void KillProcessTree(Process process)
        {
            // Passing true kills descendants as well, so grandchildren of the processor do not
            // survive it.
            process.Kill(true);
        }
    }
