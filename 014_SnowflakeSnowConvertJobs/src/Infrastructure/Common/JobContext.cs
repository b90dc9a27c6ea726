/*
 * Holds one job's current state, tags and cancellation source, and routes every state change
 * through a single lock. Each Report method either builds a fresh state for a status change or
 * applies a caller-supplied transformation to the current state. The result is stored under the
 * lock, and the change callback is then invoked with exactly that stored state. Status reports
 * keep the job and project IDs and carry over a Clone of the previous data.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common;

/// <summary>
/// Represents the context for a job.
/// The job can report its progress and status through this context and also be aware of cancellation requests.
/// </summary>
public class JobContext<TState> where TState : ICloneable<TState>
{
    /// <summary>
    /// Serializes the read-transform-write of State so two concurrent reports cannot both read the
    /// same old state and lose one update.
    /// </summary>
    private readonly object _stateLock = new();

    private Action<JobState<TState>> OnJobStateChanged { get; }

    public string JobId { get; }

    public string MigrationProjectId { get; }

    public Dictionary<string, string> JobTags { get; } = [];

    public CancellationToken CancellationToken => CancellationSource.Token;

    public CancellationTokenSource CancellationSource { get; }

    public JobState<TState> State { get; private set; }

    public JobContext(
        string jobId,
        string migrationProjectId,
        Action<JobState<TState>> onJobStateChanged,
        JobState<TState> initialState
    )
    {
        JobId = jobId;
        MigrationProjectId = migrationProjectId;
        OnJobStateChanged = onJobStateChanged;
        State = initialState;
        CancellationSource = new CancellationTokenSource();
        InitializeJobsTags();
    }

    public void ReportStart() =>
        UpdateStateWithStatus(JobStatus.InProgress, 0f, message: "Job starting...");

    public void ReportPending() =>
        UpdateStateWithStatus(JobStatus.Pending, 0f, message: "Job pending...");

    public void ReportProgress(Func<JobState<TState>, JobState<TState>> stateTransformation) =>
        UpdateState(stateTransformation);

    public void ReportFinish() =>
        UpdateStateWithStatus(JobStatus.Finished, 100f, message: "Job finished");

    /// <summary>
    /// Percentage drops to 0 on failure; for errorMessage "timeout" the message becomes "Job
    /// failed: timeout".
    /// </summary>
    public void ReportFailure(string errorMessage) =>
        UpdateStateWithStatus(JobStatus.Failed, 0f, message: $"Job failed: {errorMessage}");

    public void ReportCancellation() =>
        UpdateStateWithStatus(
            JobStatus.Cancelled,
            0f,
            message: "Job was cancelled"
        );

    private void UpdateState(
        Func<JobState<TState>, JobState<TState>> stateTransformation
    )
    {
        JobState<TState> newState;
        lock (_stateLock)
        {
            // The transformation runs while the lock is held, so it should not block or call back
            // into this context.
            newState = stateTransformation(State);
            State = newState;
        }
        // Invoked outside the lock with newState rather than State, because another thread may
        // already have replaced State by this point.
        OnJobStateChanged(newState);
    }

    private void UpdateStateWithStatus(JobStatus status, float percentage, string message)
    {
        UpdateState(state => new JobState<TState>
            {
                MigrationProjectId = MigrationProjectId,
                JobId = JobId,
                Status = status,
                Percentage = percentage,
                Message = message,
                Data = state.Data.Clone()
            }
        );
    }

    private void InitializeJobsTags()
    {
        // Seeds the tags with the job ID before any event uses them.
        JobTags["jobId"] = JobId;
    }
}
