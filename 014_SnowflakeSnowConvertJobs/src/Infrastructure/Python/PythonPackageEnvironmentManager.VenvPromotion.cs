using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Python;

public abstract partial class PythonPackageEnvironmentManager
{
    /// <summary>
    /// The delays slept between a failed promotion move and its retry, sized for a directory
    /// rename failing while something inside the tree is briefly held open.
    /// </summary>
    protected internal virtual IReadOnlyList<TimeSpan> PromoteRetryDelays { get; } =
    [
        TimeSpan.FromMilliseconds(250),
        TimeSpan.FromMilliseconds(500),
        TimeSpan.FromSeconds(1),
        TimeSpan.FromSeconds(2),
        TimeSpan.FromSeconds(3),
        TimeSpan.FromSeconds(3)
    ];

    /// <summary>
    /// Atomically replaces the final venv with the verified pending venv. If the
    /// final venv path is occupied, it is first moved aside to
    /// <c>&lt;final&gt;.old-&lt;guid&gt;</c> before the pending venv is promoted;
    /// the backup is deleted only after the promotion succeeds. If promotion
    /// fails after the backup move, the backup is moved back so the previous
    /// venv is restored; if restoration also fails, the error is logged for
    /// manual recovery.
    /// </summary>
    internal void PromoteVenvAtomically(string pendingPath, string finalPath)
    {
        if (Directory.Exists(finalPath))
        {
            // The backup sits next to the venv, so the move is a rename within one parent.
            // DeleteOrphanedBackups reclaims it if this process dies before the delete.
            var finalVenvBackupDirectoryPath = $"{finalPath}.old-{Guid.NewGuid():N}";
            MoveDirectoryWithRetry(finalPath, finalVenvBackupDirectoryPath);
            try
            {
                MoveDirectoryWithRetry(pendingPath, finalPath);
            }
            catch
            {
                try
                {
                    MoveDirectoryWithRetry(finalVenvBackupDirectoryPath, finalPath);
                }
                catch (Exception restoreException)
                {
                    Logger.LogError(
                        restoreException,
                        "Failed to restore previous venv from backup at {backupPath} after a failed promotion. " +
                        "No venv is present at {finalPath}; manual recovery (move {backupPath} -> {finalPath}) may be required",
                        finalVenvBackupDirectoryPath, finalPath, finalVenvBackupDirectoryPath, finalPath);
                }

                throw;
            }

            // The old venv is deleted only after the new one is in place; a failed delete is only
            // logged.
            SafeDeleteDirectory(finalVenvBackupDirectoryPath);
        }
        else
        {
            MoveDirectoryWithRetry(pendingPath, finalPath);
        }

        Logger.LogInformation("Promoted Python venv to final location: {finalPath}", finalPath);
    }

    /// <summary>
    /// Runs <see cref="MoveDirectory"/>, retrying only failures classified as transient with the
    /// delays in <see cref="PromoteRetryDelays"/>. All other exceptions propagate immediately.
    /// </summary>
    private void MoveDirectoryWithRetry(string sourcePath, string destinationPath)
    {
        for (var retryCount = 0; ; retryCount++)
        {
            try
            {
                MoveDirectory(sourcePath, destinationPath);
                break;
            }
            catch (Exception e) when (IsTransientMoveFailure(e) && retryCount < PromoteRetryDelays.Count)
            {
                var delay = PromoteRetryDelays[retryCount];
                Logger.LogWarning(
                    "Renaming {sourcePath} to {destinationPath} failed ({error}); retrying in {delayMs} ms (attempt {attempt} of {maxAttempts})",
                    sourcePath, destinationPath, e.Message, (int)delay.TotalMilliseconds, retryCount + 2, PromoteRetryDelays.Count + 1);
                // This blocks the calling thread while it waits.
                Thread.Sleep(delay);
            }
        }
    }

    /// <summary>
    /// A move failure that may clear on its own: access denied, or an I/O error other than a
    /// missing file or directory or a path that is too long.
    /// </summary>
    private static bool IsTransientMoveFailure(Exception ex) =>
        ex is UnauthorizedAccessException or
            (IOException and not (DirectoryNotFoundException or FileNotFoundException or PathTooLongException));

    /// <summary>
    /// Renames a directory. Overridable for tests.
    /// </summary>
    protected internal virtual void MoveDirectory(string sourcePath, string destinationPath)
    {
        Directory.Move(sourcePath, destinationPath);
    }
}
