using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// All the locks generate_samples takes. The gate and the manifest guard state no other command must see mid-change; the per-table locks keep a
/// concurrent plain generate_samples off samples a regenerate is handling.
/// </summary>
internal sealed class GenerateLocks
{
    private const string GateFileName = "generate.lock";
    private const string ManifestLockFileName = "manifest.lock";
    private const string TableLockDirectoryName = "locks";
    private const string TableLocksPurpose = "table locks";

    private readonly IFileSystem _fileSystem;
    private readonly string _stateDirectory;

    /// <summary>
    /// The table locks this process has taken and not yet released, so a nested request for one of them is told apart from a lock held elsewhere.
    /// </summary>
    private readonly HashSet<string> _lockedTables;

    public GenerateLocks(IFileSystem fileSystem, string stateDirectory)
    {
        _fileSystem = fileSystem;
        _stateDirectory = stateDirectory;
        _lockedTables = new HashSet<string>(StringComparer.Ordinal);
    }

    /// <summary>
    /// The generate gate: shared for a plain generate_samples, exclusive for a full regenerate.
    /// </summary>
    public Task<Result<IDisposable>> AcquireGateAsync(bool fullRun, CancellationToken cancellationToken)
    {
        // The gate file lives directly in the state folder, so the folder is created first; the
        // manifest lock assumes it already exists.
        var directory = CreateDirectory(_stateDirectory, "generate gate");
        if (!directory.Ok)
        {
            return Task.FromResult(Result<IDisposable>.Failure(directory.Error!));
        }

        return AcquireAsync(
            GateFileName,
            "testbed generate gate",
            fullRun ? LockMode.Exclusive : LockMode.Shared,
            cancellationToken);
    }

    /// <summary>
    /// The table locks a regenerate of <paramref name="tables"/> holds. Each is exclusive: one regenerate of a table at a time, and no plain
    /// generate of it while one is.
    /// </summary>
    public async Task<Result<IDisposable>> AcquireTablesAsync(
        IReadOnlyCollection<string> tables,
        CancellationToken cancellationToken)
    {
        // An empty set of tables takes no lock, so it makes no directory and cannot fail on one.
        var directory = tables.Count == 0 ? Result.Success() : CreateDirectory(TableLockDirectory, TableLocksPurpose);
        if (!directory.Ok)
        {
            return Result<IDisposable>.Failure(directory.Error!);
        }

        var acquired = await AcquireAllAsync(
            [.. tables.DistinctBy(LockFileName)
                .OrderBy(LockFileName, StringComparer.Ordinal)
                .Select(table => new LockRequest(TableLockPath(table), TableLockDescription(table), LockMode.Exclusive))],
            cancellationToken);
        if (!acquired.TryRead(out var leases, out var failure))
        {
            return Result<IDisposable>.Failure(failure);
        }

        // Every table is recorded, not just the distinct ones; the set is ordinal on file names,
        // so case variants collapse into one entry anyway.
        var lockFiles = tables.Select(LockFileName).ToArray();
        _lockedTables.UnionWith(lockFiles);
        // The returned lease owns both the file locks and the bookkeeping; disposing it is the
        // only way the tables leave the nested-lock set.
        return Result<IDisposable>.Success(new TablesLease(leases, () => _lockedTables.ExceptWith(lockFiles)));
    }

    /// <summary>
    /// Takes the lock on <paramref name="table"/> without waiting. Where this process already holds it, a stand-in is handed back, so a nested
    /// regenerate of the same table is allowed rather than refused by its own lock.
    /// </summary>
    public Result TryLockTable(string table, out IDisposable? lease)
    {
        lease = null;
        // Only locks taken through this instance are recognised as nested; a lock held by another
        // process, or another instance here, still makes the acquire below fail.
        if (_lockedTables.Contains(LockFileName(table)))
        {
            lease = HeldAlready.Instance;
            return Result.Success();
        }

        var directory = CreateDirectory(TableLockDirectory, TableLocksPurpose);
        if (!directory.Ok)
        {
            return directory;
        }

        var result = FileLease.TryAcquire(
            _fileSystem,
            TableLockPath(table),
            TableLockDescription(table),
            LockMode.Exclusive,
            out var taken);
        // The lease is passed on from the acquire attempt whatever it returned, so callers should
        // check the result before relying on it.
        lease = taken;
        return result;
    }

    /// <summary>
    /// The lock the manifest save and a regenerate's load take, so neither sees the manifest written half way.
    /// </summary>
    public Task<Result<IDisposable>> AcquireManifestAsync(CancellationToken cancellationToken)
    {
        return AcquireAsync(
            ManifestLockFileName,
            "testbed manifest lock",
            LockMode.Exclusive,
            cancellationToken);
    }

    private string TableLockDirectory => _fileSystem.Path.Combine(_stateDirectory, TableLockDirectoryName);

    private string TableLockPath(string table) => _fileSystem.Path.Combine(TableLockDirectory, LockFileName(table));

    private static string TableLockDescription(string table) => $"testbed lock on table '{table}'";

    /// <summary>
    /// Tables are named case-insensitively (an unquoted identifier), so the lock file is keyed on their upper-case name.
    /// </summary>
    private static string LockFileName(string table) =>
        Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(table.ToUpperInvariant()))) + ".lock";

    private Result CreateDirectory(string path, string purpose)
    {
        try
        {
            _fileSystem.Directory.CreateDirectory(path);
            return Result.Success();
        }
        catch (Exception exception) when (exception is System.IO.IOException or UnauthorizedAccessException)
        {
            return Result.Failure("TBD0006", $"Failed to prepare the testbed {purpose}: {exception.Message}");
        }
    }

    private async Task<Result<IDisposable>> AcquireAsync(
        string fileName,
        string description,
        LockMode mode,
        CancellationToken cancellationToken)
    {
        var acquired = await FileLease.AcquireAsync(
            _fileSystem,
            _fileSystem.Path.Combine(_stateDirectory, fileName),
            description,
            mode,
            cancellationToken: cancellationToken);

        return acquired.TryRead(out var lease, out var failure)
            ? Result<IDisposable>.Success(lease)
            : Result<IDisposable>.Failure(failure);
    }

    /// <summary>
    /// Acquires every lock in <paramref name="locks"/> — which must already be in their agreed order — releasing whatever was taken if one cannot
    /// be, so a failure leaks no lock. Every caller orders the same way, so two commands never hold locks the other wants in the opposite order.
    /// </summary>
    private async Task<Result<IDisposable>> AcquireAllAsync(
        IEnumerable<LockRequest> locks,
        CancellationToken cancellationToken)
    {
        var leases = new LeaseSet();
        try
        {
            foreach (var (path, description, mode) in locks)
            {
                var acquired = await FileLease.AcquireAsync(_fileSystem, path, description, mode, cancellationToken: cancellationToken);
                // A failed acquire releases everything taken so far in this call, newest first,
                // before the failure is returned.
                if (!acquired.TryRead(out var lease, out var failure))
                {
                    leases.Dispose();
                    return Result<IDisposable>.Failure(failure);
                }

                leases.Add(lease);
            }
        }
        catch
        {
            leases.Dispose();
            throw;
        }

        return Result<IDisposable>.Success(leases);
    }

    private sealed record LockRequest(string Path, string Description, LockMode Mode);

    /// <summary>
    /// Undoes the table locks' entry in <see cref="_lockedTables"/> when the leases are released.
    /// </summary>
    private sealed class TablesLease(IDisposable leases, Action forget) : IDisposable
    {
        public void Dispose()
        {
            // The names are dropped from the nested-lock set before the files are released, so
            // there is never a moment when a nested request is granted for a lock already let go.
            forget();
            leases.Dispose();
        }
    }

    /// <summary>
    /// Stands in for a table lock this process already holds; releasing it does nothing.
    /// </summary>
    private sealed class HeldAlready : IDisposable
    {
        public static readonly HeldAlready Instance = new();

        public void Dispose()
        {
        }
    }

    private sealed class LeaseSet : IDisposable
    {
        private readonly List<FileLease> _leases = [];

        public void Add(FileLease lease) => _leases.Add(lease);

        /// <summary>
        /// Released newest first, like a stack of nested locks.
        /// </summary>
        public void Dispose()
        {
            for (var index = _leases.Count - 1; index >= 0; index--)
            {
                _leases[index].Dispose();
            }

            // Clearing after release makes a second Dispose a no-op rather than releasing each
            // lease twice.
            _leases.Clear();
        }
    }
}
