/*
 * Deletes the engine output directory under a project root and logs deletion failures instead of
 * throwing them. The public entry point binds real directory deletion, thread sleep and process
 * termination, then hands off to an internal overload that receives these as delegates. On Windows
 * it first kills leftover engine processes, then retries deletion with growing delays while IO or
 * access errors continue. On other platforms it tries once.
 */
using System.Diagnostics;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.Project;

namespace Snowflake.SnowConvert.Jobs.Services.FileManagement;

/// <summary>
/// Helpers to clean up engine-specific output directories that contain
/// file paths or environment details that are not suitable for commit.
/// </summary>
public static class EngineOutputCleanup
{
    /// <summary>
    /// On Windows, processes with these names are looked up and killed before deletion.
    /// </summary>
    private static readonly string[] WindowsEngineProcessNames =
    [
        "Snowflake.SnowConvertDesktop.Sql"
    ];
    /// <summary>
    /// Delete attempts on Windows; other platforms get a single attempt.
    /// </summary>
    private const int WindowsCleanupMaxAttempts = 8;
    private const int BaseRetryDelayMs = 500;
    private const int MaxRetryDelayMs = 5000;

    /// <summary>
    /// Deletes the engine output directory (contents + the directory itself).
    /// The deletion and directory checks are done inside a try/catch because
    /// IO exceptions can be thrown anytime.
    ///
    /// Success should be reported anyway.
    /// </summary>
    public static void TryCleanup(string projectRoot, ILogger logger)
    {
        TryCleanup(
            projectRoot,
            logger,
            OperatingSystem.IsWindows(),
            static path => Directory.Delete(path, recursive: true),
            Thread.Sleep,
            TryTerminateResidualEngineProcesses);
    }

    /// <summary>
    /// deleteDirectory must remove the directory together with its contents, and sleep receives a
    /// delay in milliseconds.
    /// </summary>
    internal static void TryCleanup(
        string projectRoot,
        ILogger logger,
        bool isWindows,
        Action<string> deleteDirectory,
        Action<int> sleep,
        Action<ILogger> terminateResidualEngineProcesses)
    {
        // A null or empty root means there is no project, so nothing is deleted or logged.
        if (string.IsNullOrEmpty(projectRoot))
        {
            return;
        }

        var engineOutputPath = ProjectPaths.GetCurrentProjectPaths(projectRoot).EngineOutput;
        // A missing output directory counts as already cleaned and returns silently.
        if (!Directory.Exists(engineOutputPath))
        {
            return;
        }

        if (isWindows)
        {
            // Termination runs once, before the first attempt, not between retries.
            terminateResidualEngineProcesses(logger);
        }

        var maxAttempts = isWindows ? WindowsCleanupMaxAttempts : 1;
        for (var attempt = 1; attempt <= maxAttempts; attempt++)
        {
            try
            {
                deleteDirectory(engineOutputPath);
                logger.LogDebug("Cleaned up engine output directory: {Path}", engineOutputPath);
                // Stops the loop after the first successful delete.
                break;
            }
            catch (IOException ex) when (attempt < maxAttempts)
            {
                // On Windows, the engine process can keep handles for several seconds after exit.
                // Retry with backoff; the final attempt logs a warning and returns gracefully.
                var delayMs = Math.Min(MaxRetryDelayMs, BaseRetryDelayMs * attempt);
                // The delay grows linearly. Attempt 1 waits 500 ms, attempt 3 waits 1500 ms and
                // attempt 7 waits 3500 ms, so eight attempts sleep 14000 ms in total before the
                // last try.
                logger.LogDebug(ex, "Engine output cleanup attempt {Attempt}/{Max} failed due to IO lock, retrying in {Delay}ms: {Path}",
                    attempt,
                    maxAttempts,
                    delayMs,
                    engineOutputPath);
                sleep(delayMs);
            }
            catch (UnauthorizedAccessException ex) when (attempt < maxAttempts)
            {
                // Locked directories on Windows can also surface as UnauthorizedAccessException.
                var delayMs = Math.Min(MaxRetryDelayMs, BaseRetryDelayMs * attempt);
                logger.LogDebug(ex, "Engine output cleanup attempt {Attempt}/{Max} failed due to access contention, retrying in {Delay}ms: {Path}",
                    attempt,
                    maxAttempts,
                    delayMs,
                    engineOutputPath);
                sleep(delayMs);
            }
            catch (Exception ex)
            {
                // Reached at once for errors other than IO and access errors. It is also reached
                // for those two on the final attempt, because the filters above exclude attempt ==
                // maxAttempts, so on non-Windows the first failure lands here.
                logger.LogWarning(ex, "Failed to clean up engine output directory: {Path}", engineOutputPath);
                break;
            }
        }
    }

    private static void TryTerminateResidualEngineProcesses(ILogger logger)
    {
        foreach (var processName in WindowsEngineProcessNames)
        {
            try
            {
                foreach (var process in Process.GetProcessesByName(processName))
                {
                    // Each returned Process is disposed after use, whether it was skipped, killed
                    // or failed to stop.
                    using (process)
                    {
                        try
                        {
                            if (process.HasExited)
                            {
                                continue;
                            }

                            // Kills child processes too, then waits up to 2000 ms for exit; a
                            // timeout is not treated as an error.
                            process.Kill(entireProcessTree: true);
                            process.WaitForExit(2000);
                            logger.LogDebug("Terminated residual engine process {ProcessName} (PID={Pid}) during cleanup.",
                                processName,
                                process.Id);
                        }
                        catch (Exception ex)
                        {
                            // A failure on one process is logged at debug level and the remaining
                            // processes are still tried.
                            logger.LogDebug(ex, "Could not terminate residual engine process {ProcessName} (PID={Pid}).",
                                processName,
                                process.Id);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while scanning one name is logged, and the next name is still scanned.
                logger.LogDebug(ex, "Failed while scanning residual engine processes for cleanup: {ProcessName}", processName);
            }
        }
    }
}
