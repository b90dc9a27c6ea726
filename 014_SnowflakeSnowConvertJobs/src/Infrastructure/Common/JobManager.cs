using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common;

/// <summary>
/// Manages the lifecycle of jobs, including creation, progress tracking, and cleanup.
/// Implements a thread-safe job management system that provides:
/// - Unique job ID generation
/// - Progress tracking and status updates
/// - Job cancellation support
/// </summary>
public class JobManager<TResult, TState> : IJobManager<TResult, TState>
    where TState : ICloneable<TState>
{
    private readonly ConcurrentDictionary<string, JobContext<TState>> _jobs = [];
    private readonly ConcurrentDictionary<string, TResult> _results = [];

    /// <summary>
    /// Builds a key that scopes a job ID to its migration project so the same user-assigned job id may
    /// be reused in different projects without overwriting unrelated jobs or their results.
    /// </summary>
    private static string GetQualifiedId(string migrationProjectId, string jobId) =>
        $"{migrationProjectId}:{jobId}";

    /// <summary>
    /// Creates a new job with initial state and progress tracking callback.
    /// Generates or uses provided job ID for tracking the job throughout its lifecycle.
    /// </summary>
    /// <param name="migrationProjectId">Unique identifier for the migration project this job belongs to</param>
    /// <param name="onJobStateChanged">Callback function to notify progress updates with current state</param>
    /// <param name="initialState">Initial state object containing job-specific parameters</param>
    /// <returns>Job context containing the created job's status and details</returns>
    public JobContext<TState> CreateJob(
        string migrationProjectId,
        Action<JobState<TState>> onJobStateChanged,
        TState initialState
    )
    {
        // A state that implements IHasStateJobId supplies its own id; otherwise a fresh GUID is
        // generated.
        var jobId = initialState is IHasStateJobId hasId ? hasId.StateJobId : Guid.NewGuid().ToString();

        return InitializeJobContext(migrationProjectId, jobId, onJobStateChanged, initialState, "Initializing...");
    }

    /// <summary>
    /// Loads an existing job's context and reconnects its progress-tracking callback.
    /// Used to hydrate a job (for example, resuming after a local restart) without creating a new one.
    /// </summary>
    /// <param name="migrationProjectId">Unique identifier for the migration project this job belongs to</param>
    /// <param name="jobId">Unique identifier of the job being loaded</param>
    /// <param name="onJobStateChanged">Callback function to notify progress updates with current state</param>
    /// <param name="currentState">Current state object containing job-specific parameters</param>
    /// <returns>Job context containing the created job's status and details</returns>
    public JobContext<TState> LoadJob(
        string migrationProjectId,
        string jobId,
        Action<JobState<TState>> onJobStateChanged,
        TState currentState
    ) => InitializeJobContext(migrationProjectId, jobId, onJobStateChanged, currentState, "Loading...");

    private JobContext<TState> InitializeJobContext(
        string migrationProjectId,
        string jobId,
        Action<JobState<TState>> onJobStateChanged,
        TState jobState,
        string initialStateMessage)
    {
        var context = new JobContext<TState>(
            jobId,
            migrationProjectId,
            onJobStateChanged,
            new()
            {
                MigrationProjectId = migrationProjectId,
                JobId = jobId,
                Message = initialStateMessage,
                Data = jobState
            }
        );
        // Indexer assignment replaces any existing context with the same project and job id, so
        // loading or re-creating a job supersedes the earlier context without cancelling it.
        _jobs[GetQualifiedId(migrationProjectId, jobId)] = context;

        return context;
    }

    /// <summary>
    /// Returns null when no job matches in that project; the same job id under another project is
    /// not found.
    /// </summary>
    public JobContext<TState>? GetJob(string migrationProjectId, string jobId)
    {
        _jobs.TryGetValue(GetQualifiedId(migrationProjectId, jobId), out var context);
        return context;
    }

    public bool CancelJob(string migrationProjectId, string jobId)
    {
        var context = GetJob(migrationProjectId, jobId);
        if (context is null)
        {
            return false;
        }

        try
        {
            context.CancellationSource.Cancel();
            // State is mutated directly, bypassing the lock and the state-changed callback, so
            // subscribers are not notified of this status by this call.
            context.State.Status = JobStatus.Cancelled;
            context.State.Message = "Job cancelled by user";
            return true;
        }
        catch when (context.CancellationSource.IsCancellationRequested)
        {
            context.State.Status = JobStatus.Cancelled;
            context.State.Message = "Job cancelled by user";
            throw;
        }
        catch
        {
            return false;
        }
    }


    public void StoreResult(string migrationProjectId, string jobId, TResult result)
    {
        // Overwrites any earlier result for the same qualified id.
        _results[GetQualifiedId(migrationProjectId, jobId)] = result;
    }

    public bool TryGetResult(string migrationProjectId, string jobId, [MaybeNullWhen(false)] out TResult result)
    {
        return _results.TryGetValue(GetQualifiedId(migrationProjectId, jobId), out result);
    }

    public void CleanupOldJobs(TimeSpan age)
    {
    }
}
