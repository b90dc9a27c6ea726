using System.IO.Abstractions;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Telemetry;

/// <summary>
/// Lease for serializing interactive Snowflake sign-in. Exactly one outcome holds at a time.
/// </summary>
public sealed class InteractiveLoginLease : IDisposable
{
    private readonly IDisposable? _handle;

    private InteractiveLoginLease(bool acquired, IDisposable? handle)
    {
        Acquired = acquired;
        _handle = handle;
    }

    /// <summary>True only when sign-in may start. False means the timeout was exhausted.</summary>
    public bool Acquired { get; }

    public static InteractiveLoginLease Holding(IDisposable? handle) => new(true, handle);

    /// <summary>The timeout elapsed; sign-in must not start and no handle is held.</summary>
    public static readonly InteractiveLoginLease TimedOut = new(false, null);

    /// <summary>
    /// Disposing releases the held lock file stream. Timed-out and lock-less leases hold nothing.
    /// </summary>
    public void Dispose() => _handle?.Dispose();
}

/// <summary>
/// File-backed <see cref="IInteractiveLoginLock"/>: one lock file per key under the lock directory.
/// </summary>
public sealed class FileInteractiveLoginLock : IInteractiveLoginLock
{
    internal static readonly TimeSpan RetryDelay = TimeSpan.FromMilliseconds(200);

    private readonly string _lockDirectory;
    private readonly IFileSystem _fileSystem;
    private readonly ILogger _logger;

    /// <param name="lockDirectory">
    /// Directory holding the login lock files. It is created on demand.
    /// </param>
    public FileInteractiveLoginLock(
        string lockDirectory,
        ILogger<FileInteractiveLoginLock>? logger = null,
        IFileSystem? fileSystem = null)
    {
        _lockDirectory = lockDirectory;
        _logger = logger ?? Microsoft.Extensions.Logging.Abstractions.NullLogger<FileInteractiveLoginLock>.Instance;
        _fileSystem = fileSystem ?? new FileSystem();
    }

    /// <summary>
    /// Only a timeout denies sign-in. Directory or file errors still return an acquired lease with
    /// no handle, so sign-in proceeds unserialized.
    /// </summary>
    public async Task<InteractiveLoginLease> AcquireAsync(string key, TimeSpan timeout, CancellationToken cancellationToken = default)
    {
        var lockPath = _fileSystem.Path.Combine(_lockDirectory, LockFileName(key));
        try
        {
            _fileSystem.Directory.CreateDirectory(_lockDirectory);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            _logger.LogWarning(ex, "Cannot create the login lock directory {Directory}; signing in without it", _lockDirectory);
            return InteractiveLoginLease.Holding(null);
        }

        // FileShare.None makes the open fail while another process holds the file, and that is
        // what serializes the processes.
        var attempt = await ExclusiveFileLock.TryAcquireAsync(
            () => _fileSystem.FileStream.New(lockPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None),
            timeout,
            RetryDelay,
            () => _logger.LogInformation(
                "Another scai process is signing in to Snowflake; waiting up to {Timeout}s for it to finish",
                (int)timeout.TotalSeconds),
            cancellationToken);

        if (attempt.Stream is not null)
        {
            return InteractiveLoginLease.Holding(attempt.Stream);
        }

        if (attempt.Outcome == ExclusiveFileLockOutcome.TimedOut)
        {
            return InteractiveLoginLease.TimedOut;
        }

        // The lock could not be used at all, so sign in anyway: a lock we cannot hold never becomes
        // an authentication outage.
        _logger.LogWarning(attempt.Error, "Cannot open the login lock {LockPath}; signing in without it", lockPath);
        return InteractiveLoginLease.Holding(null);
    }

    internal static string LockFileName(string key)
    {
        var hash = SHA256.HashData(Encoding.UTF8.GetBytes(key));
        // Uses the first 8 bytes of SHA-256 as 16 hex chars, which gives a stable, filesystem-safe
        // name for any key. Two keys could collide, though this is unlikely.
        return "snowflake-login-" + Convert.ToHexString(hash, 0, 8).ToLowerInvariant() + ".lock";
    }
}
