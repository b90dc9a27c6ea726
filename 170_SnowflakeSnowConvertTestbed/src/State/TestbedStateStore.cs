using System.IO.Abstractions;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// The session-side implementation of <see cref="IStateStore"/>: reads and writes the single
/// testbed state file beside the testbed workspace. It owns atomic replacement and testbed
/// locking; the wire format itself lives in <see cref="TestbedStateSerializer"/>.
/// </summary>
internal sealed class TestbedStateStore : IStateStore
{
    private const string StateDirectoryName = "testbed";
    private const string StateFileName = "state.bin";
    private const string StateCreatedFileName = "state.created";
    private const string StateLockFileName = "state.lock";

    private readonly IFileSystem _fileSystem;
    private readonly IScaiLogger? _logger;
    private readonly TimeProvider _timeProvider;

    /// <param name="fileSystem">The file system to use; <c>null</c> defaults to the real one.</param>
    /// <param name="logger">Failure-only logger for the cleanup/stamp sites that ignore errors by design.</param>
    /// <param name="timeProvider">The clock used for the <c>state.created</c> stamp; defaults to <see cref="TimeProvider.System"/>.</param>
    /// <remarks>
    /// The clock is injected so the stamp's content is deterministic under test.
    /// </remarks>
    internal TestbedStateStore(
        IFileSystem? fileSystem = null,
        IScaiLogger? logger = null,
        TimeProvider? timeProvider = null)
    {
        _fileSystem = fileSystem ?? new FileSystem();
        _logger = logger;
        _timeProvider = timeProvider ?? TimeProvider.System;
    }

    /// <inheritdoc />
    public string ResolveStateDirectory(string workspace) =>
        _fileSystem.Path.Combine(workspace, StateDirectoryName);

    /// <inheritdoc />
    public string ResolveStatePath(string workspace) =>
        _fileSystem.Path.Combine(ResolveStateDirectory(workspace), StateFileName);

    /// <inheritdoc />
    public string ResolveStateCreatedPath(string workspace) =>
        _fileSystem.Path.Combine(ResolveStateDirectory(workspace), StateCreatedFileName);

    /// <inheritdoc />
    public async Task<Result<StateWriteLease>> AcquireWriteLeaseAsync(
        string workspace,
        CancellationToken cancellationToken = default)
    {
        string lockPath;
        try
        {
            // Materialize the workspace directory up front so the lock file can be created even
            // before the first WriteAsync (CreateDirectory is a no-op on a present directory).
            _fileSystem.Directory.CreateDirectory(ResolveStateDirectory(workspace));
            // The lock file lives beside state.bin but is separate from it, so holding the lock
            // never blocks the atomic rename of the state file.
            lockPath = _fileSystem.Path.Combine(ResolveStateDirectory(workspace), StateLockFileName);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            return Result<StateWriteLease>.Failure(
                "TBD0006",
                "Failed to prepare the testbed workspace lock: " + exception.Message);
        }

        var lease = await FileLease.AcquireAsync(
            _fileSystem,
            lockPath,
            "testbed workspace lock",
            LockMode.Exclusive,
            cancellationToken: cancellationToken);

        // The lease failure is passed through as-is, keeping whatever code FileLease reported
        // rather than mapping it to TBD0006.
        return lease.Ok
            ? Result<StateWriteLease>.Success(new StateWriteLease(lease.Data))
            : Result<StateWriteLease>.Failure(lease.Error);
    }

    /// <inheritdoc />
    public async Task<Result> WriteAsync(
        string workspace,
        TestbedState state,
        CancellationToken cancellationToken = default)
    {
        // Empty means nothing to clean up; the finally block keys off this, so it is set only once
        // a temp name exists and cleared after the move.
        var tmpPath = string.Empty;
        try
        {
            _fileSystem.Directory.CreateDirectory(ResolveStateDirectory(workspace));

            var path = ResolveStatePath(workspace);

            // The GUID suffix makes the temp name unique per write, so concurrent writers cannot
            // clobber each other's in-flight stream.
            tmpPath = $"{path}.{Guid.NewGuid():N}.tmp";

            // The stream is closed before the move; a file still open for writing could not be
            // renamed on some platforms.
            await using (Stream destination = _fileSystem.File.Create(tmpPath))
            {
                await TestbedStateSerializer.WriteAsync(destination, state, cancellationToken);
            }

            // The creation stamp records when this workspace's state file was first materialized;
            // the read path never consults it.
            var createdState = !_fileSystem.File.Exists(path);

            // Replacing in one rename means a reader sees either the old complete file or the new
            // one, never a partial write.
            _fileSystem.File.Move(tmpPath, path, overwrite: true);
            // The temp file no longer exists after the move, so clearing the path stops the
            // finally block from touching the new state file's old name.
            tmpPath = string.Empty;

            // Runs only after the state file is in place; a stamp failure is logged inside and
            // cannot turn a successful write into a failure.
            StampCreatedSidecar(workspace, createdState);

            return Result.Success();
        }
        catch (Exception exception) when (exception is EndOfStreamException or InvalidDataException)
        {
            return Result.Failure(
                "TBD0005",
                "Testbed state source was corrupt mid-write: " + exception.Message);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            return Result.Failure(
                "TBD0006",
                "Failed to persist testbed state: " + exception.Message);
        }
        finally
        {
            // A failed write (or a cancel before the move) leaves the temp file behind; remove it
            // so the directory never accumulates orphans. Cleanup must never mask the real failure,
            // so a delete error is swallowed.
            if (!string.IsNullOrEmpty(tmpPath) && _fileSystem.File.Exists(tmpPath))
            {
                try
                {
                    _fileSystem.File.Delete(tmpPath);
                }
                catch (Exception cleanupException) when (
                    cleanupException is IOException or UnauthorizedAccessException)
                {
                    // Swallowed so cleanup never masks the original failure, but logged so an
                    // orphaned temp file left behind is diagnosable rather than invisible.
                    _logger?.Error(
                        $"Testbed temp state file could not be deleted; it may be left orphaned: '{tmpPath}'.",
                        cleanupException);
                }
            }
        }
    }

    /// <summary>
    /// Stamps the <c>state.created</c> sidecar with the current time, writing it when
    /// <paramref name="createdState"/> says the state file is brand new or the stamp is missing.
    /// The reader never opens or consults this file. Best-effort — a write failure is logged and
    /// never fails the state write.
    /// </summary>
    private void StampCreatedSidecar(string workspace, bool createdState)
    {
        var createdPath = ResolveStateCreatedPath(workspace);
        try
        {
            // A state file that already existed keeps its original stamp; the stamp is rewritten
            // only for a new state file or when the sidecar has gone missing.
            if (!createdState && _fileSystem.File.Exists(createdPath))
            {
                return;
            }

            // Round-trip "O" format: unambiguous ISO8601 with offset, one line for `cat`.
            _fileSystem.File.WriteAllText(
                createdPath,
                _timeProvider.GetUtcNow().ToString("O") + Environment.NewLine);
        }
        catch (Exception stampException) when (stampException is IOException or UnauthorizedAccessException)
        {
            // A broken sidecar must never fail the state write: log and move on.
            _logger?.Error(
                $"Testbed creation-stamp sidecar could not be written: '{createdPath}'.",
                stampException);
        }
    }

    /// <inheritdoc />
    public async Task<Result<TestbedState>> ReadAsync(
        string workspace,
        CancellationToken cancellationToken = default)
    {
        var path = ResolveStatePath(workspace);
        // Missing is reported as its own code, TBD0002, so callers can tell a fresh workspace from
        // a damaged file.
        if (!_fileSystem.File.Exists(path))
        {
            return Result<TestbedState>.Failure(
                "TBD0002",
                $"No testbed state file at '{path}'.");
        }

        try
        {
            await using Stream source = _fileSystem.File.OpenRead(path);
            // The stream stays open until the serializer returns, since it reads the body lazily
            // through the gzip wrapper.
            return await TestbedStateSerializer.ReadAsync(source, cancellationToken);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            return Result<TestbedState>.Failure(
                "TBD0006",
                "Failed to read testbed state from disk: " + exception.Message);
        }
    }
}

/// <summary>
/// Holds the testbed's cross-process write lock for its lifetime. Disposing releases the
/// testbed's write lock.
/// </summary>
internal sealed class StateWriteLease(IDisposable handle) : IDisposable
{
    public void Dispose() => handle.Dispose();
}
