using System.Diagnostics;
using System.IO;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

/// <summary>
/// What became of a bounded attempt at claiming a file's exclusive lock.
/// </summary>
public enum ExclusiveFileLockOutcome
{
    /// <summary>The lock is held; the attempt's <see cref="ExclusiveFileLockAttempt.Stream"/> keeps it until disposed.</summary>
    Acquired,

    /// <summary>Another holder still had the lock when the timeout expired.</summary>
    TimedOut,

    /// <summary>The file cannot be opened for exclusive access in the current state (e.g. it no longer exists).</summary>
    Unavailable
}

/// <summary>
/// The result of <see cref="ExclusiveFileLock.TryAcquireAsync"/>;
/// <see cref="Stream"/> is present exactly when <see cref="Outcome"/> is <see cref="ExclusiveFileLockOutcome.Acquired"/>.
/// </summary>
public sealed record ExclusiveFileLockAttempt(ExclusiveFileLockOutcome Outcome, Stream? Stream, Exception? Error);

/// <summary>
/// Acquires a file's exclusive lock with a bounded wait.
///
/// <para>
/// <c>FileShare.None</c> is how every scai process claims exclusive use of a cache file (the
/// settings index, a user secret). While the holder changes the file on a slow disk (antivirus
/// scanning, flaky SMB) the open can be denied for a moment with a sharing violation instead of
/// failing outright. Long-running processes can meet such a window, and must not die over it.
/// </para>
/// </summary>
public static class ExclusiveFileLock
{
    /// <summary>
    /// Attempts the exclusive open until it succeeds, the timeout expires, or a permanent
    /// failure shows up. Retries only while another holder has the lock
    /// (see <see cref="IsSharingViolation"/>), waiting <paramref name="retryDelay"/> in between;
    /// any other I/O or access failure ends the attempt immediately as
    /// <see cref="ExclusiveFileLockOutcome.Unavailable"/>, carrying the exception.
    /// </summary>
    /// <param name="openExclusively">Performs the actual <c>FileShare.None</c> open — the policy owns the options (truncate vs. read-only, …).</param>
    /// <param name="timeout">Total wait before giving up and reporting <see cref="ExclusiveFileLockOutcome.TimedOut"/>.</param>
    /// <param name="retryDelay">Pause between attempts — a holder needs a human's timescale, not a CPU's.</param>
    /// <param name="onFirstWait">Invoked once, when the first retry-able failure shows up (for logging the contention).</param>
    public static async Task<ExclusiveFileLockAttempt> TryAcquireAsync(
        Func<Stream> openExclusively,
        TimeSpan timeout,
        TimeSpan retryDelay,
        Action onFirstWait,
        CancellationToken cancellationToken = default)
    {
        // The deadline is measured from the first attempt, so time spent in the opens counts
        // toward the timeout.
        var started = Stopwatch.GetTimestamp();
        var waited = false;

        while (true)
        {
            // Cancellation is checked before each try and is passed to the delay, so it throws
            // rather than returning an outcome.
            cancellationToken.ThrowIfCancellationRequested();
            try
            {
                return new ExclusiveFileLockAttempt(ExclusiveFileLockOutcome.Acquired, openExclusively(), null);
            }
            catch (IOException ex) when (IsSharingViolation(ex))
            {
                // Another holder still owns the lock — wait it out, up to the deadline.
                if (Stopwatch.GetElapsedTime(started) >= timeout)
                {
                    return new ExclusiveFileLockAttempt(ExclusiveFileLockOutcome.TimedOut, null, ex);
                }
                if (!waited)
                {
                    // Runs only once per call, however many retries follow.
                    onFirstWait();
                    waited = true;
                }
                await Task.Delay(retryDelay, cancellationToken);
            }
            // Missing files and denied permissions are permanent failures, not contention — fail
            // over now so callers don't freeze on an unwriteable file.
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                return new ExclusiveFileLockAttempt(ExclusiveFileLockOutcome.Unavailable, null, ex);
            }
        }
    }

    /// <summary>
    /// Whether an open's <see cref="IOException"/> means another holder still has the file
    /// rather than a permanent failure (missing parent, path too long, …): a transient
    /// "already in use" relies on the error CODE, which survives any message localization.
    /// </summary>
    public static bool IsSharingViolation(IOException ex)
    {
        // Permanent failures first: missing files, directories or drives and overlong paths.
        if (ex is FileNotFoundException or DirectoryNotFoundException or DriveNotFoundException or PathTooLongException)
        {
            return false;
        }

        // The low 16 bits of the HResult hold the native error code on both Windows and Unix.
        var code = ex.HResult & 0xFFFF;

        // Error CODES, not messages: ERROR_SHARING_VIOLATION (32) and ERROR_LOCK_VIOLATION (33)
        // on Windows; 11 and 35 are the codes Unix reports for the same lock contention.
        return code is 11 or 32 or 33 or 35;
    }
}
