using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Updates;

/// <summary>
/// Process-level read and publish surface for other running SnowConvert instances.
/// </summary>
public interface IScaiInstanceRegistry
{
    /// <summary>
    /// Null when this process was not launched by another SnowConvert process.
    /// </summary>
    int? LaunchingScaiProcessId { get; }

    string? CurrentVersionDirectory { get; }

    /// <summary>
    /// Registers this process until the returned handle is disposed; blocksAutoUpdate marks whether
    /// it holds off auto-updates.
    /// </summary>
    IDisposable RegisterCurrentProcess(bool blocksAutoUpdate);

    Result<IReadOnlyList<ScaiInstance>> GetOtherLiveInstances();

    /// <summary>
    /// Tries to take the update lock; the result reports whether it was acquired.
    /// </summary>
    Task<ExclusiveFileLockAttempt> TryAcquireUpdateLockAsync(
        CancellationToken cancellationToken = default);
}
