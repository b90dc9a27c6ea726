using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Payloads;
using Miberia.Common.ElectronCGIAdapter;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common;

/// <summary>
/// Base class for job servers that handles starting and monitoring jobs.
/// </summary>
/// <remarks>
/// This class provides the foundation for implementing job-based operations in the CLI.
/// It handles job lifecycle management including starting, progress monitoring, and state management.
/// </remarks>
[ExcludeFromCodeCoverage]
public abstract class JobServerBase<TOptions, TResult, TState>(IJobOrchestrator<TOptions, TResult, TState> orchestrator) : ICgiServer, IJobServer<TState> where TState : ICloneable<TState>
{
    /// <summary>Orchestrator responsible for executing jobs, publishing state changes, and reporting terminal results.</summary>
    private IJobOrchestrator<TOptions, TResult, TState> jobOrchestrator = orchestrator;
    /// <summary>Abstract property that defines the command prefix for all job server commands.</summary>
    public abstract string Prefix { get; }

    /// <summary>Subscribes all job commands on the IPC connection.</summary>
    public virtual void SubscribeConnection(IExecutionConnection connection)
    {
        // All four commands are registered on the same connection; overriding one Subscribe method
        // replaces only that command.
        SubscribeStartJob(connection);
        SubscribeGetJobState(connection);
        SubscribeGetJobResult(connection);
        SubscribeCancelJob(connection);
    }

    /// <summary>Subscribes to the startJob command and starts an async job.</summary>
    /// <remarks>
    /// Handles the startJob command, which begins an asynchronous operation and returns the job ID.
    /// </remarks>
    /// <param name="connection">The IPC connection that is used to send the response.</param>
    public virtual void SubscribeStartJob(IExecutionConnection connection)
    {
        connection.OnAsync<CreateJobRequest<TOptions>, JobResult<CreateJobResponse>>("startJob", async (payload) =>
        {
            // The state callback holds on to this connection, so progress for a job is always sent
            // to the client that started it.
            var result = await jobOrchestrator.StartJob(
                    payload.MigrationProjectId,
                    payload.Options,
                    (jobState) => OnJobStateChanged(jobState, connection));
            // A start failure without error details is reported as Unexpected with a generic
            // message, so the client always gets a kind and a message.
            return result.TryGetData(out var jobId)
                ? JobResult<CreateJobResponse>.Success(new CreateJobResponse{JobId = jobId})
                : JobResult<CreateJobResponse>.Failure(
                    result.Error?.Kind ?? JobErrorKind.Unexpected,
                    result.Error?.Message ?? "Job failed to start",
                    result.Error?.Details);
        });
    }

    /// <summary>Subscribes to the getJobProgress command and returns the current job state.</summary>
    /// <remarks>
    /// Handles the getJobProgress command, which retrieves the current state and progress of an existing job.
    /// </remarks>
    /// <param name="connection">The IPC connection that is used to send the response.</param>
    public virtual void SubscribeGetJobState(IExecutionConnection connection)
    {
        // The command name stays "getJobProgress" even though it returns the full job state;
        // clients depend on this string.
        connection.OnAsync<GetJobRequest, JobResult<JobState<TState>>>(
            "getJobProgress",
            payload => Task.FromResult(jobOrchestrator.GetJobState(payload.MigrationProjectId, payload.JobId)));
    }

    /// <summary>Subscribes to the getJobResult command and returns the terminal job result, if present.</summary>
    public virtual void SubscribeGetJobResult(IExecutionConnection connection)
    {
        connection.OnAsync<GetJobRequest, JobResult<TResult>>(
            "getJobResult",
            payload => Task.FromResult(jobOrchestrator.GetJobResult(payload.MigrationProjectId, payload.JobId)));
    }

    /// <summary>Subscribes to the cancelJob command and requests cancellation for an active job.</summary>
    public virtual void SubscribeCancelJob(IExecutionConnection connection)
    {
        // Cancellation is only requested here; the job's final state still arrives through
        // jobStateChanged.
        connection.OnAsync<GetJobRequest, JobResult<string>>(
            "cancelJob",
            payload => Task.FromResult(jobOrchestrator.CancelJob(payload.MigrationProjectId, payload.JobId)));
    }

    /// <summary>Callback that sends the job state change message to the Desktop app.</summary>
    /// <param name="jobState">Current job state.</param>
    /// <param name="connection">Ipc connection.</param>
    protected virtual void OnJobStateChanged(JobState<TState> jobState, IExecutionConnection connection)
        => connection.Send("jobStateChanged", jobState);
}
