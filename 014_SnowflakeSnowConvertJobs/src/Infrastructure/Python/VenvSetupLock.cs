using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Python;

/// <summary>
/// Cross-process critical section around creating, repairing or deleting one venv: an exclusively
/// opened lock file beside the venv ("&lt;venv&gt;.setup.lock"), held until disposed.
/// </summary>
public sealed class VenvSetupLock : IDisposable
{
    /// <summary>Longest wait for another process's setup (a full pip install) to finish.</summary>
    public static readonly TimeSpan DefaultTimeout = TimeSpan.FromMinutes(15);

    private static readonly TimeSpan RetryDelay = TimeSpan.FromMilliseconds(500);

    private readonly Stream _stream;

    private VenvSetupLock(Stream stream, string lockPath)
    {
        _stream = stream;
        LockPath = lockPath;
    }

    public string LockPath { get; }

    /// <summary>
    /// Waits for the lock of <paramref name="venvPath"/>. Throws <see cref="TimeoutException"/> when
    /// another process keeps it past <paramref name="timeout"/>, and <see cref="IOException"/> when
    /// the lock file cannot be opened at all.
    /// </summary>
    public static async Task<VenvSetupLock> AcquireAsync(
        string venvPath,
        TimeSpan timeout,
        ILogger logger,
        IFileSystemService? fileSystem = null,
        CancellationToken cancellationToken = default)
    {
        var lockPath = Path.TrimEndingDirectorySeparator(Path.GetFullPath(venvPath)) + ".setup.lock";
        var directory = Path.GetDirectoryName(lockPath);
        if (!string.IsNullOrEmpty(directory))
        {
            if (fileSystem is not null)
            {
                fileSystem.CreateDirectory(directory);
            }
            else
            {
                Directory.CreateDirectory(directory);
            }
        }

        var attempt = await ExclusiveFileLock.TryAcquireAsync(
            () => new FileStream(lockPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None),
            timeout,
            RetryDelay,
            () => logger.LogInformation("Waiting for another process to finish setting up the Python environment at {VenvPath}", venvPath),
            cancellationToken);

        return attempt.Outcome switch
        {
            ExclusiveFileLockOutcome.Acquired => new VenvSetupLock(attempt.Stream!, lockPath),
            ExclusiveFileLockOutcome.TimedOut => throw new TimeoutException(
                $"Another process kept setting up the Python environment at '{venvPath}' for more than {timeout.TotalMinutes:0.#} minutes. Retry when it has finished."),
            _ => throw new IOException(
                $"Could not open the setup lock '{lockPath}' of the Python environment: {attempt.Error?.Message}", attempt.Error),
        };
    }

    public void Dispose() => _stream.Dispose();
}
