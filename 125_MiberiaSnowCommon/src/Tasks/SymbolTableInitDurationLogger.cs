using System;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Common.Tasks
{
    /// <summary>
    /// Logs how long the symbol table and repository initialization took. Loading the built-in
    /// symbols into a fresh <c>.miberia/CommonEF</c> database is a one-time cost, and when it is
    /// unusually slow the log explains why so the user knows to check their disk or their
    /// antivirus rather than blaming the run itself.
    /// </summary>
    public static class SymbolTableInitDurationLogger
    {
        /// <summary>
        /// The elapsed time above which the initialization is reported at warning level, so a
        /// genuinely slow disk shows up visibly instead of hiding in the regular info log.
        /// </summary>
        public static readonly TimeSpan SlowThreshold = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Writes the elapsed time of the initialization: at warning level with tuning advice when
        /// it crosses the slow threshold, otherwise at info level. Does nothing when no logger is
        /// available, which keeps the task usable from code that never wires one up.
        /// </summary>
        /// <param name="logger">The logger to write to, or null to skip logging.</param>
        /// <param name="elapsed">The time the initialization took.</param>
        public static void Log(ILogger logger, TimeSpan elapsed)
        {
            if (elapsed >= SlowThreshold)
            {
                logger?.LogWarning(
                    "Symbol table initialization took {ElapsedSeconds:F1}s. " +
                    "It loads the built-in symbols and stores them in the .miberia/CommonEF repository; " +
                    "a slow disk, a redirected or network folder, or antivirus scanning of that folder slows it down.",
                    elapsed.TotalSeconds);
                return;
            }

            logger?.LogInformation(
                "Symbol table initialization took {ElapsedSeconds:F1}s.",
                elapsed.TotalSeconds);
        }
    }
}
