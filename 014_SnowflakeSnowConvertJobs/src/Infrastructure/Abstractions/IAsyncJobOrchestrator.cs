using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;

/// <summary>
/// An orchestrator whose jobs run elsewhere (for example a workflow in Snowflake): after the
/// start, their state is read back and, on request, polled until the job reaches a terminal state.
/// </summary>
public interface IAsyncJobOrchestrator<TOptions, TLoadingOptions, TResult, TState>
    : IJobOrchestrator<TOptions, TResult, TState>
    where TState : ICloneable<TState>
{
    /// <summary>
    /// Reads the job's current state once, reports it through <paramref name="onStateChanged"/> and
    /// returns it. With <paramref name="awaitCompletion"/> the state keeps being polled in the
    /// background, reported on every read, until the job is terminal or
    /// <see cref="StopPollingStateChanges"/> is called.
    /// </summary>
    Task<Result<TState>> WatchJobAsync(
        string migrationProjectId,
        string jobId,
        TLoadingOptions loadingOptions,
        Action<JobState<TState>> onStateChanged,
        bool awaitCompletion = false);

    /// <summary>Stops the background polling started by <see cref="WatchJobAsync"/>, if any.</summary>
    void StopPollingStateChanges(string migrationProjectId, string jobId);
}
