using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Abstractions;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>A held lock on a file, released on disposal.</summary>
internal sealed class FileLease : IDisposable
{
    // Longest a single acquire waits for its lock file when neither the caller nor the
    // process deadline sets a bound.
    private static readonly TimeSpan DefaultWait = TimeSpan.FromSeconds(30);

    // Pause between attempts while the lock is held by someone else.
    private static readonly TimeSpan LockRetryDelay = TimeSpan.FromMilliseconds(50);

    // Stopwatch timestamp after which leases stop waiting; 0 = no deadline.
    private static long s_processDeadline;

    /// <summary>
    /// The lock is the open stream itself; it is held until this lease is disposed.
    /// </summary>
    private readonly Stream _handle;

    // Sets the process-wide deadline from now; null clears it.
    internal static void StartProcessDeadline(TimeSpan? wait) =>
        Interlocked.Exchange(ref s_processDeadline, wait is { } duration
            ? Stopwatch.GetTimestamp() + (long)(duration.TotalSeconds * Stopwatch.Frequency)
            : 0);

    /// <summary>
    /// Built only from a stream Open returned, so a lease always wraps a handle that is already
    /// open.
    /// </summary>
    private FileLease(Stream handle) => _handle = handle;

    // Serializes access across processes through a lock file.
    public static async Task<Result<FileLease>> AcquireAsync(
        IFileSystem fileSystem, string lockPath, string description, LockMode mode,
        TimeSpan? wait = null, CancellationToken cancellationToken = default)
    {
        // No explicit wait honors the configured process deadline; an explicit one
        // (including TimeSpan.Zero) is the caller's bound.
        Func<bool> mayWait = WaitWindow(wait);

        // The loop ends only by returning a Result or by throwing on cancellation.
        while (true)
        {
            // Checked on every pass, so cancelling during contention throws instead of returning a
            // failure Result.
            cancellationToken.ThrowIfCancellationRequested();

            try
            {
                // Open does not block; a held lock throws at once, and this loop does the
                // retrying.
                return Result<FileLease>.Success(new FileLease(Open(fileSystem, lockPath, mode)));
            }
            catch (UnauthorizedAccessException ex)
            {
                // Denied access does not clear by waiting, so it is never retried.
                return Result<FileLease>.Failure("TBD0006",
                    $"Failed to acquire the {description} '{lockPath}': {ex.Message}");
            }
            // A sharing violation is the expected way two writers meet, and it is transient:
            // the holder finishes in moments, so a writer waits rather than failing outright.
            catch (IOException ex) when (IsSharingViolation(ex) && mayWait())
            {
                // A cancel during the pause throws OperationCanceledException from here.
                await Task.Delay(LockRetryDelay, cancellationToken);
            }
            // Past its wait window the writer gives up rather than hammer a lock that may
            // be held for a long time.
            catch (IOException ex) when (IsSharingViolation(ex))
            {
                // Reached once mayWait returns false in the filter above, so the same sharing
                // violation becomes a timeout.
                return Result<FileLease>.Failure("TBD0030",
                    $"Timed out waiting for the {description} '{lockPath}': {ex.Message}");
            }
            // Anything else (quota, media failure) fails at once.
            catch (IOException ex)
            {
                return Result<FileLease>.Failure("TBD0006",
                    $"Failed to acquire the {description} '{lockPath}': {ex.Message}");
            }
        }
    }

    /// <summary>Attempts a lock without waiting; <paramref name="lease"/> stays null when it is held.</summary>
    public static Result TryAcquire(
        IFileSystem fileSystem, string lockPath, string description,
        LockMode mode, out FileLease? lease)
    {
        // Set before the try so the out value is assigned, and null, on every failure path.
        lease = null;

        try
        {
            lease = new FileLease(Open(fileSystem, lockPath, mode));
            return Result.Success();
        }
        // A held lock is the expected answer here — this is a do-not-wait probe — so it is
        // success with nothing acquired, not a failure to report.
        catch (IOException ex) when (IsSharingViolation(ex))
        {
            return Result.Success();
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            return Result.Failure("TBD0006",
                $"Failed to acquire the {description} '{lockPath}': {ex.Message}");
        }
    }

    private static Stream Open(IFileSystem fileSystem, string lockPath, LockMode mode)
    {
        // A shared open allows other readers. An exclusive open shares nothing, so it fails while
        // any handle is open and blocks every later open.
        var (access, share) = mode == LockMode.Shared
            ? (FileAccess.Read, FileShare.ReadWrite)
            : (FileAccess.ReadWrite, FileShare.None);

        // OpenOrCreate lets the first acquirer create the lock file; the file is not deleted here.
        return fileSystem.FileStream.New(lockPath, FileMode.OpenOrCreate, access, share);
    }

    /// <summary>Non-positive or unparsable values disable the limit.</summary>
    internal static TimeSpan? ParseWait(string? milliseconds) =>
        long.TryParse(milliseconds, NumberStyles.None, CultureInfo.InvariantCulture, out var value) && value > 0
            ? TimeSpan.FromMilliseconds(value)
            : null;

    /// <summary>
    /// Tells whether a lease may keep polling, measured from when the acquire starts.
    /// </summary>
    private static Func<bool> WaitWindow(TimeSpan? wait)
    {
        // Taken once per acquire, so the wait window covers all attempts together, not each
        // attempt.
        var started = Stopwatch.GetTimestamp();
        // Read once, so a later StartProcessDeadline call does not change an acquire already under
        // way.
        var deadline = Interlocked.Read(in s_processDeadline);

        // The process deadline wins over the default, so a lease acquired near the limit
        // stops waiting in good time rather than 30 seconds later.
        if (!wait.HasValue && deadline != 0)
        {
            // This is an absolute deadline; if it has already passed, the first contention times
            // out.
            return () => Stopwatch.GetTimestamp() < deadline;
        }

        // A wait of TimeSpan.Zero makes the check false at once, so contention times out without
        // retrying.
        var limit = wait ?? DefaultWait;
        return () => Stopwatch.GetElapsedTime(started) < limit;
    }

    // A missing path is not contention: it never clears by itself, so it is reported at once
    // instead of polled out. Only the codes below count as a held lock.
    internal static bool IsSharingViolation(IOException ex) =>
        ex is not (FileNotFoundException or DirectoryNotFoundException or DriveNotFoundException or PathTooLongException)
        && (ex.HResult & 0xFFFF) is
            32 // ERROR_SHARING_VIOLATION
            or 33 // ERROR_LOCK_VIOLATION
            or 11 // EAGAIN
            or 35 // EWOULDBLOCK
            or 16
            or 26;

    /// <summary>
    /// Closing the handle releases the lock, while the lock file stays on disk.
    /// </summary>
    public void Dispose() => _handle.Dispose();
}
