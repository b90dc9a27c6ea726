using System.Diagnostics;
using System.Globalization;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Infrastructure.Hosting;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Updates;

/// <summary>
/// A live scai process found in the instance registry.
/// </summary>
/// <param name="ProcessId">The process id.</param>
/// <param name="VersionDirectory">The install version directory it runs from, or null outside a user-local install.</param>
/// <param name="BlocksAutoUpdate">Whether it holds off automatic updates while it runs.</param>
/// <param name="StartedAtUtc">When the process started, used to tell a reused pid from the original.</param>
public sealed record ScaiInstance(int ProcessId, string? VersionDirectory, bool BlocksAutoUpdate, DateTime StartedAtUtc);

/// <summary>
/// The lease handed out when registration is skipped or fails: disposing it does nothing.
/// </summary>
public sealed class NoInstanceLease : IDisposable
{
    public static readonly NoInstanceLease Instance = new();

    private NoInstanceLease()
    {
    }

    public void Dispose()
    {
    }
}

/// <summary>
/// File-backed registry of running scai processes: each process writes one record
/// (<c>&lt;pid&gt;.json</c>) into the registry directory under the SCAI config directory and removes
/// it when its lease is disposed. Records of processes that are gone are dropped when read. The
/// update lock is an exclusively opened file beside them.
/// </summary>
public sealed class ScaiInstanceRegistry : IScaiInstanceRegistry
{
    internal const string ParentProcessIdVariable = "SCAI_PARENT_PID";
    private const string RecordExtension = ".json";
    private const string UpdateLockFileName = "update.lock";
    private static readonly TimeSpan UpdateLockTimeout = TimeSpan.FromSeconds(2);
    private static readonly TimeSpan UpdateLockRetryDelay = TimeSpan.FromMilliseconds(200);

    private readonly IInstallLocationDetector _installLocationDetector;
    private readonly GlobalOptions _globalOptions;
    private readonly ILogger<ScaiInstanceRegistry> _logger;
    private readonly string _registryDirectory;
    private readonly Func<int, DateTime?> _getProcessStartTime;
    private readonly int _currentProcessId;
    private readonly Lazy<int?> _launchingProcessId;
    private readonly Lazy<string?> _currentVersionDirectory;

    /// <param name="registryDirectory">Where the records live; null uses <c>instances/</c> under the SCAI config directory.</param>
    /// <param name="getProcessStartTime">Start time of a live process, null when it is gone; null uses the OS.</param>
    /// <param name="currentProcessId">This process's id; null uses <see cref="Environment.ProcessId"/>.</param>
    public ScaiInstanceRegistry(
        IInstallLocationDetector installLocationDetector,
        GlobalOptions globalOptions,
        ILogger<ScaiInstanceRegistry> logger,
        string? registryDirectory = null,
        Func<int, DateTime?>? getProcessStartTime = null,
        int? currentProcessId = null)
    {
        _installLocationDetector = installLocationDetector;
        _globalOptions = globalOptions;
        _logger = logger;
        _registryDirectory = registryDirectory ?? Path.Combine(EnvironmentUtils.GetScaiConfigDirectory(), "instances");
        _getProcessStartTime = getProcessStartTime ?? GetProcessStartTimeUtc;
        _currentProcessId = currentProcessId ?? Environment.ProcessId;
        _launchingProcessId = new Lazy<int?>(FindLaunchingScaiProcess);
        _currentVersionDirectory = new Lazy<string?>(FindCurrentVersionDirectory);
    }

    /// <inheritdoc />
    public int? LaunchingScaiProcessId => _launchingProcessId.Value;

    /// <inheritdoc />
    public string? CurrentVersionDirectory => _currentVersionDirectory.Value;

    /// <inheritdoc />
    public IDisposable RegisterCurrentProcess(bool blocksAutoUpdate)
    {
        Directory.CreateDirectory(_registryDirectory);
        var record = new ScaiInstance(
            _currentProcessId,
            CurrentVersionDirectory,
            blocksAutoUpdate,
            _getProcessStartTime(_currentProcessId) ?? DateTime.UtcNow);
        var path = RecordPath(_currentProcessId);
        File.WriteAllText(path, JsonSerializer.Serialize(record));
        _logger.LogDebug("Registered scai process {ProcessId} (blocks auto-update: {Blocks}, caller: {Caller})",
            _currentProcessId, blocksAutoUpdate, _globalOptions.Caller);
        return new Lease(path);
    }

    /// <inheritdoc />
    public Result<IReadOnlyList<ScaiInstance>> GetOtherLiveInstances()
    {
        try
        {
            if (!Directory.Exists(_registryDirectory))
            {
                return Result<IReadOnlyList<ScaiInstance>>.Success(Array.Empty<ScaiInstance>());
            }

            var instances = new List<ScaiInstance>();
            foreach (var path in Directory.EnumerateFiles(_registryDirectory, "*" + RecordExtension))
            {
                var instance = ReadRecord(path);
                if (instance is null || instance.ProcessId == _currentProcessId)
                {
                    continue;
                }

                if (IsAlive(instance))
                {
                    instances.Add(instance);
                }
                else
                {
                    TryDelete(path);
                }
            }

            return Result<IReadOnlyList<ScaiInstance>>.Success(instances);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            _logger.LogWarning(ex, "Could not read the scai instance registry at {Directory}", _registryDirectory);
            return Result<IReadOnlyList<ScaiInstance>>.Failure("INT0002", ex.Message);
        }
    }

    /// <inheritdoc />
    public Task<ExclusiveFileLockAttempt> TryAcquireUpdateLockAsync(CancellationToken cancellationToken = default)
    {
        var lockPath = Path.Combine(_registryDirectory, UpdateLockFileName);
        try
        {
            Directory.CreateDirectory(_registryDirectory);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            return Task.FromResult(new ExclusiveFileLockAttempt(ExclusiveFileLockOutcome.Unavailable, null, ex));
        }

        return ExclusiveFileLock.TryAcquireAsync(
            () => new FileStream(lockPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None),
            UpdateLockTimeout,
            UpdateLockRetryDelay,
            () => _logger.LogDebug("Waiting for the scai update lock at {Path}", lockPath),
            cancellationToken);
    }

    private string RecordPath(int processId) =>
        Path.Combine(_registryDirectory, processId.ToString(CultureInfo.InvariantCulture) + RecordExtension);

    private ScaiInstance? ReadRecord(string path)
    {
        try
        {
            return JsonSerializer.Deserialize<ScaiInstance>(File.ReadAllText(path));
        }
        catch (JsonException ex)
        {
            // A torn or foreign file is not a live instance; it is left for its writer to replace.
            _logger.LogDebug(ex, "Ignoring unreadable instance record {Path}", path);
            return null;
        }
        catch (FileNotFoundException)
        {
            // Removed by its process between the listing and the read.
            return null;
        }
    }

    /// <summary>
    /// The pid must be running and have started when the record says, so a pid reused by an
    /// unrelated process does not count.
    /// </summary>
    private bool IsAlive(ScaiInstance instance)
    {
        var startedAt = _getProcessStartTime(instance.ProcessId);
        return startedAt is { } started && (started - instance.StartedAtUtc).Duration() < TimeSpan.FromSeconds(2);
    }

    /// <summary>
    /// The launching process is the OS parent (or the inherited SCAI_PARENT_PID) when it is a
    /// registered, live scai process other than this one.
    /// </summary>
    private int? FindLaunchingScaiProcess()
    {
        var candidates = new List<int>();
        if (ReadParentProcessId() is { } osParent)
        {
            candidates.Add(osParent);
        }

        if (int.TryParse(Environment.GetEnvironmentVariable(ParentProcessIdVariable), NumberStyles.None, CultureInfo.InvariantCulture, out var inherited))
        {
            candidates.Add(inherited);
        }

        foreach (var candidate in candidates.Where(pid => pid != _currentProcessId).Distinct())
        {
            var record = File.Exists(RecordPath(candidate)) ? ReadRecord(RecordPath(candidate)) : null;
            if (record is not null && IsAlive(record))
            {
                return candidate;
            }
        }

        return null;
    }

    private string? FindCurrentVersionDirectory()
    {
        // A user-local binary lives at <base>/<version>/orchestrator/scai, so its version directory
        // is two levels up and a direct child of the install base.
        var entryPoint = _installLocationDetector.GetEntryPointPath();
        var versionDirectory = Path.GetDirectoryName(Path.GetDirectoryName(entryPoint));
        var baseDirectory = Path.TrimEndingDirectorySeparator(Path.GetFullPath(_installLocationDetector.GetUserLocalBaseDir()));
        if (versionDirectory is null
            || !string.Equals(Path.GetDirectoryName(Path.GetFullPath(versionDirectory)), baseDirectory, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        return Path.GetFullPath(versionDirectory);
    }

    private static int? ReadParentProcessId()
    {
        // Linux exposes the parent pid as the 4th field of /proc/self/stat, after the parenthesised
        // command name (which may itself hold spaces).
        try
        {
            if (!OperatingSystem.IsLinux() || !File.Exists("/proc/self/stat"))
            {
                return null;
            }

            var stat = File.ReadAllText("/proc/self/stat");
            var afterName = stat[(stat.LastIndexOf(')') + 1)..].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            return afterName.Length > 1 && int.TryParse(afterName[1], NumberStyles.None, CultureInfo.InvariantCulture, out var ppid)
                ? ppid
                : null;
        }
        catch (IOException)
        {
            return null;
        }
    }

    private static DateTime? GetProcessStartTimeUtc(int processId)
    {
        try
        {
            using var process = Process.GetProcessById(processId);
            return process.HasExited ? null : process.StartTime.ToUniversalTime();
        }
        catch (Exception ex) when (ex is ArgumentException or InvalidOperationException or System.ComponentModel.Win32Exception or NotSupportedException)
        {
            return null;
        }
    }

    private void TryDelete(string path)
    {
        try
        {
            File.Delete(path);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            _logger.LogDebug(ex, "Could not remove stale instance record {Path}", path);
        }
    }

    private sealed class Lease(string path) : IDisposable
    {
        private int _disposed;

        public void Dispose()
        {
            if (Interlocked.Exchange(ref _disposed, 1) != 0)
            {
                return;
            }

            try
            {
                File.Delete(path);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                // The record of a process that is gone is dropped by the next reader.
            }
        }
    }
}
