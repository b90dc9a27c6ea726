/*
 * Contract for storing the job contexts and results of one job kind, each addressed by migration
 * project id and job id.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;

/// <summary>
/// Keeps the jobs of one kind (their contexts and their results), scoped by migration project.
/// </summary>
public interface IJobManager<TResult, TState>
    where TState : ICloneable<TState>
{
    JobContext<TState> CreateJob(string migrationProjectId, Action<JobState<TState>> onJobStateChanged, TState initialState);

    /// <summary>
    /// Unlike CreateJob, attaches a listener and a given current state to an existing job id; the
    /// async orchestrator passes it a clone of the state.
    /// </summary>
    JobContext<TState> LoadJob(string migrationProjectId, string jobId, Action<JobState<TState>> onJobStateChanged, TState currentState);

    JobContext<TState>? GetJob(string migrationProjectId, string jobId);

    bool CancelJob(string migrationProjectId, string jobId);

    void StoreResult(string migrationProjectId, string jobId, TResult result);

    /// <summary>
    /// The out result is only meaningful when this returns true.
    /// </summary>
    bool TryGetResult(string migrationProjectId, string jobId, [MaybeNullWhen(false)] out TResult result);

    void CleanupOldJobs(TimeSpan age);
}
