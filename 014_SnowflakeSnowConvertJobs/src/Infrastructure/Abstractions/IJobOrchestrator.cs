using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;

/// <summary>
/// Starts jobs of one kind and answers for their state, result and cancellation.
/// </summary>
public interface IJobOrchestrator<in TOptions, TResult, TState>
    where TState : ICloneable<TState>
{
    /// <summary>Display name of the job kind (used in logs, telemetry and requirement checks).</summary>
    string JobType { get; }

    TState CreateInitialState(TOptions options);

    /// <summary>Creates the job and starts it; the result carries the job id.</summary>
    Task<JobResult<string>> StartJob(string migrationProjectId, TOptions options, Action<JobState<TState>> onStateChanged);

    JobResult<JobState<TState>> GetJobState(string migrationProjectId, string jobId);

    JobResult<TResult> GetJobResult(string migrationProjectId, string jobId);

    JobResult<string> CancelJob(string migrationProjectId, string jobId);
}
