using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common;

/// <summary>
/// Abstract base class for job orchestration services.
/// Provides the foundation for long-running task management with:
/// - Progress tracking and reporting
/// - Cancellation support
/// - Result storage and retrieval
/// - State management
///
/// Inheritors must implement:
/// - StartJobAsync: The core operation to execute
/// - CreateInitialState: To build the initial state of the job
/// </summary>
public abstract class JobOrchestratorBase<TOptions, TResult, TStateData>
    : IJobOrchestrator<TOptions, TResult, TStateData>
    where TOptions : class
    where TResult : class
    where TStateData : class, ICloneable<TStateData>
{
    protected readonly IJobManager<TResult, TStateData> JobManager;
    protected readonly ILogger<JobOrchestratorBase<TOptions, TResult, TStateData>> Logger;
    protected readonly ITelemetryService TelemetryService;
    protected readonly ICredentialsManager CredentialsManager;

    protected JobOrchestratorBase(
        IJobManager<TResult, TStateData> jobManager,
        ICredentialsManager credentialsManager,
        ITelemetryService telemetryService,
        ILogger<JobOrchestratorBase<TOptions, TResult, TStateData>>? logger = null
    )
    {
        JobManager = jobManager;
        CredentialsManager = credentialsManager;
        TelemetryService = telemetryService;
        Logger = logger ?? new NullLogger<JobOrchestratorBase<TOptions, TResult, TStateData>>();
    }

    /// <summary>
    /// Short stable identifier for the kind of job this orchestrator runs (e.g. "transpilation").
    /// Used in log and telemetry detail strings to distinguish different job kinds.
    /// </summary>
    public abstract string JobType { get; }

    /// <summary>
    /// Core execution method that initiates and manages a CLI or local long-running task.
    /// Handles the actual operation with progress tracking capabilities.
    /// </summary>
    /// <param name="options">Job configuration parameters</param>
    /// <param name="jobContext">Context for progress reporting and cancellation</param>
    /// <returns>Operation result when completed, or null if cancelled/failed</returns>
    /// <exception cref="OperationCanceledException">Thrown when job is cancelled</exception>
    protected abstract Task<TResult?> StartJobAsync(
        TOptions options,
        JobContext<TStateData> jobContext
    );

    public abstract TStateData CreateInitialState(TOptions options);

    /// <summary>
    /// Hook invoked after a local (non-bridge) job finishes successfully, before its result is stored
    /// and reported as complete. Orchestrators that execute work locally (e.g. migration validation,
    /// which reads a database directly instead of deferring to the bridge) override this to record
    /// telemetry and emit user-facing summaries. The default implementation does nothing.
    /// </summary>
    protected virtual Task OnLocalJobCompletedAsync(
        TResult? result,
        TOptions options,
        JobContext<TStateData> jobContext) => Task.CompletedTask;

    /// <summary>
    /// Initiates a new job with tracking context and configures environment.
    /// Sets up job context and starts the job asynchronously.
    /// NOTE: Consumers should not override this method.
    /// </summary>
    /// <param name="migrationProjectId">Unique identifier for the migration project this job belongs to</param>
    /// <param name="options">Job-specific parameters and configuration</param>
    /// <param name="onStateChanged">Callback function to receive state updates (progress, logs, etc)</param>
    /// <returns>Job ID string representing the unique identifier for this instance</returns>
    public async Task<JobResult<string>> StartJob(
        string migrationProjectId,
        TOptions options,
        Action<JobState<TStateData>> onStateChanged)
    {
        // The initial state is built before the job exists because CreateJob may take the job id
        // from it.
        var jobState = CreateInitialState(options);
        var jobContext = JobManager.CreateJob(migrationProjectId, onStateChanged, jobState);

        var jobDescriptor = WriteJobDescriptor(migrationProjectId, jobContext.JobId);
        Logger.LogInformation(
            "Created {JobDescriptor} (it has not started yet).", jobDescriptor
        );

        // Tags must be set before the first event so that jobStarted already carries them.
        InitializeTelemetryServiceTags(migrationProjectId, jobContext, options);
        ReportTelemetryJobInitialState(jobContext);

        var result = await DispatchJobAsync(options, jobContext, jobDescriptor);

        return result;
    }

    /// <summary>
    /// Kicks off the actual work for a just-started job. The default runs it as a local background
    /// task via <see cref="ExecuteJobCoreAsync"/>. Orchestrators whose work lives outside this app
    /// (e.g. the validation bridge CLI) override this to return Pending immediately and complete
    /// their own telemetry.
    /// </summary>
    protected virtual Task<JobResult<string>> DispatchJobAsync(
        TOptions options,
        JobContext<TStateData> jobContext,
        string jobDescriptor)
    {
        // Fire-and-forget: the caller gets Success as soon as the task is queued, and actual
        // failures appear only through the job state and stored result.
        _ = Task.Run(async () =>
        {
            jobContext.ReportStart();

            await ExecuteJobCoreAsync(options, jobContext, jobDescriptor);

            // ExecuteJobCoreAsync catches failures and cancellation and reports them itself, so
            // Finished is reported only when neither status was set.
            if (jobContext.State.Status is not (JobStatus.Failed or JobStatus.Cancelled))
            {
                jobContext.ReportFinish();
            }
        });

        return Task.FromResult(JobResult<string>.Success(jobContext.JobId));
    }

    /// <summary>
    /// Core job execution flow shared by the CLI and local (non-bridge) background task end points.
    /// Handles result storage, cancellation, and failures/logging.
    /// </summary>
    protected async Task<JobResult<string>> ExecuteJobCoreAsync(
        TOptions options,
        JobContext<TStateData> jobContext,
        string jobDescriptor)
    {
        var stopwatch = Stopwatch.StartNew();
        try
        {
            Logger.LogInformation(
                "Starting {JobDescriptor}.",
                jobDescriptor
            );
            var result = await StartJobAsync(options, jobContext);

            // Runs before the result is stored, so an exception here goes to the failure path and
            // no result is stored.
            await OnLocalJobCompletedAsync(result, options, jobContext);

            Logger.LogInformation(
                "{JobDescriptor} completed (status = {JobStatus}), results are being stored.",
                jobDescriptor, jobContext.State.Status
            );

            // A null result is stored as is; GetJobResult treats a stored null as not completed
            // unless the state is Failed.
            JobManager.StoreResult(jobContext.MigrationProjectId, jobContext.JobId, result!);

            Logger.LogInformation(
                "{JobDescriptor} completed (status = {JobStatus}), results have been stored.",
                jobDescriptor, jobContext.State.Status
            );

            ReportTelemetryJobCompletedState(result!, jobContext, stopwatch.ElapsedMilliseconds, success: true);

            return JobResult<string>.Success(jobContext.JobId);
        }
        catch (OperationCanceledException)
        {
            Logger.LogWarning(
                "{JobDescriptor} has been cancelled.",
                jobDescriptor
            );

            jobContext.ReportCancellation();
            ReportTelemetryJobCompletedWithError(jobContext, stopwatch.ElapsedMilliseconds, "Cancelled", "Operation was cancelled");

            return JobResult<string>.Failure(
                JobErrorKind.Cancelled,
                "Operation was cancelled"
            );
        }
        catch (Exception e)
        {
            Logger.LogError(
                "{JobDescriptor} has failed. Exception: {Exception}",
                jobDescriptor, e
            );

            jobContext.ReportFailure(e.Message);
            // Telemetry receives the raw message here, while the jobCompleted event below gets a
            // sanitized one.
            TelemetryService.TrackException(e, new { }, tags: jobContext.JobTags);

            string? errorCode = e is IClassifiedJobException classified ? classified.ErrorCode : null;
            ReportTelemetryJobCompletedWithError(jobContext, stopwatch.ElapsedMilliseconds, e.GetType().Name, ErrorMessageSanitizer.Sanitize(e.Message), errorCode);

            // Surface classified job exceptions (e.g. validation pre-flight failures) with their
            // specific kind so the renderer can route them to a dedicated user-facing tab. Everything
            // else falls back to the generic JobFailed shape, preserving prior wire behavior.
            return e is IClassifiedJobException classifiedException
                ? JobResult<string>.Failure(
                    classifiedException.Kind,
                    e.Message,
                    new Dictionary<string, object>(classifiedException.Details))
                : JobResult<string>.Failure(
                    kind: JobErrorKind.JobFailed,
                    message: e.Message
                );
        }
        finally
        {
            // Telemetry never blocks the job.
            stopwatch.Stop();

            // A flush failure is only logged, so it cannot replace the job outcome returned from
            // try or catch.
            try
            {
                await TelemetryService.FlushAsync();
            }
            catch (Exception flushException)
            {
                Logger.LogWarning(
                    "Telemetry flush failed: {Exception}",
                    flushException.Message
                );
            }
        }
    }

    /// <summary>
    /// Extracts the progress state of a job from its job context.
    /// Transforms the internal job context state into a domain-specific response object.
    /// </summary>
    /// <param name="migrationProjectId">Unique identifier for the migration project the job belongs to</param>
    /// <param name="jobId">Unique identifier of the job being queried</param>
    /// <returns>Pair containing current job tracking state <see cref="JobContext{TState}"/> and job result if available (<see cref="JobResult{TState}"/>)</returns>
    public JobResult<JobState<TStateData>> GetJobState(string migrationProjectId, string jobId)
    {
        var jobContext = JobManager.GetJob(migrationProjectId, jobId);
        return jobContext is not null
            ? JobResult<JobState<TStateData>>.Success(jobContext.State)
            : JobResult<JobState<TStateData>>.Failure(JobErrorKind.JobNotFound, "");
    }

    /// <summary>
    /// Retrieves the result of a job if available.
    /// If the result is null, it checks the job state for error information.
    /// </summary>
    public JobResult<TResult> GetJobResult(string migrationProjectId, string jobId)
    {
        // Without a stored result, a Failed job reports its error; any other state, including one
        // still running, is reported as JobNotFound.
        if (!JobManager.TryGetResult(migrationProjectId, jobId, out var result))
        {
            var jobContext = JobManager.GetJob(migrationProjectId, jobId);
            if (jobContext?.State.Status == JobStatus.Failed)
            {
                var (errorKind, details) = GetErrorKindFromState(jobContext);
                return JobResult<TResult>.Failure(
                    errorKind,
                    jobContext.State.Message,
                    details
                );
            }
            return JobResult<TResult>.Failure(JobErrorKind.JobNotFound, "");
        }
        else if (result is null)
        {
            var jobContext = JobManager.GetJob(migrationProjectId, jobId);
            if (jobContext?.State.Status == JobStatus.Failed)
            {
                var errorMessage = GetErrorMessageFromState(jobContext);
                var (errorKind, details) = GetErrorKindFromState(jobContext);
                return JobResult<TResult>.Failure(errorKind, errorMessage, details);
            }
            return JobResult<TResult>.Failure(JobErrorKind.JobNotCompleted, "");
        }

        return JobResult<TResult>.Success(result);
    }

    /// <summary>
    /// Virtual method to extract error message from job context.
    /// Override in derived classes to extract specific error information.
    /// </summary>
    /// <param name="jobContext">The job context containing the state</param>
    /// <returns>Error message if available</returns>
    protected virtual string GetErrorMessageFromState(JobContext<TStateData> jobContext)
    {
        // A recorded LastError takes precedence over the status message, which falls back to "Job
        // failed" when empty.
        if (jobContext.State.Data is IHasLastError jobStateWithError && jobStateWithError.LastError is not null)
        {
            return jobStateWithError.LastError.Message;
        }

        if (!string.IsNullOrEmpty(jobContext.State.Message))
        {
            return jobContext.State.Message;
        }

        return "Job failed";
    }

    /// <summary>
    /// Virtual method to extract error kind and details from job context.
    /// Override in derived classes to extract specific error information.
    /// </summary>
    /// <param name="jobContext">The job context containing the state</param>
    /// <returns>Tuple of error kind and optional details dictionary</returns>
    protected virtual (JobErrorKind kind, Dictionary<string, object>? details) GetErrorKindFromState(JobContext<TStateData> jobContext)
    {
        return (JobErrorKind.JobFailed, null);
    }

    /// <summary>
    /// Helper method to set LastError in job state and throw an exception.
    /// Updates job context with error information before throwing exception.
    /// </summary>
    /// <param name="jobContext">The job context to update</param>
    /// <param name="error">The error to set in job state</param>
    /// <exception cref="InvalidOperationException">Always throws with specified error message</exception>
    [DoesNotReturn]
    protected void SetLastErrorAndThrow(JobContext<TStateData> jobContext, Error error)
    {
        if (jobContext.State.Data is IHasLastError)
        {
            // The transformation mutates the current state in place and returns the same instance,
            // so no clone is made.
            jobContext.ReportProgress((state) =>
            {
                ((IHasLastError)state.Data!).LastError = error;
                return state;
            });
        }

        Logger.LogError(
            "Job failed with error {ErrorCode}: {ErrorMessage}",
            error.Code,
            error.Message
        );

        // The thrown message reaches ExecuteJobCoreAsync, which reports it as the job failure.
        throw new InvalidOperationException(error.Message);
    }

    /// <summary>
    /// Attempts to cancel an ongoing job if it exists and hasn't completed.
    /// </summary>
    /// <param name="migrationProjectId">Unique identifier for the migration project the job belongs to</param>
    /// <param name="jobId">Unique identifier of the job to cancel</param>
    /// <returns>True if the job was successfully signaled for cancellation; false if job not found</returns>
    public JobResult<string> CancelJob(string migrationProjectId, string jobId)
    {
        var jobContext = JobManager.GetJob(migrationProjectId, jobId);

        if (jobContext is null)
        {
            return JobResult<string>.Failure(JobErrorKind.JobNotFound, "");
        }

        // Telemetry is tracked before the cancellation attempt, so a request is recorded even when
        // cancelling fails.
        try
        {
            TelemetryService.TrackEvent(
                "jobCancellationRequested",
                new
                {
                    JobId = jobContext.JobId,
                    MigrationId = migrationProjectId
                },
                tags: jobContext.JobTags
            );

            var success = JobManager.CancelJob(migrationProjectId, jobId);
            return success
                ? JobResult<string>.Success(jobContext.JobId)
                : JobResult<string>.Failure(
                    JobErrorKind.Internal,
                    "Failed to cancel job"
                );
        }
        catch (ObjectDisposedException)
        {
            return JobResult<string>.Failure(
                JobErrorKind.Internal,
                "Job cancellation source was already disposed"
            );
        }
        catch (Exception ex)
        {
            TelemetryService.TrackException(
                ex,
                new { FailedToCancelJob = "Failed to cancel job" },
                tags: jobContext.JobTags
            );

            return JobResult<string>.Failure(
                JobErrorKind.Unexpected,
                $"Failed to cancel job: {ex.Message}"
            );
        }
    }

    /// <summary>
    /// Human-readable descriptor for a job instance, used in log messages and telemetry details
    /// so that a failure can be traced to a specific job of a specific type.
    /// </summary>
    protected string WriteJobDescriptor(string migrationProjectId, string jobId)
    {
        return $"Job (Job ID = {jobId}, Type = {JobType}, Migration Project = {migrationProjectId})";
    }

    /// <summary>
    /// Resolves the payload reported as the detail of the "jobStarted" event. Defaults to the
    /// job state data itself; orchestrators override this to report something more specific
    /// (e.g. the job options).
    /// </summary>
    protected virtual object? GetTelemetryJobInitialStatePayload(JobContext<TStateData> jobContext)
    {
        return jobContext.State.Data;
    }

    /// <summary>
    /// Resolves the payload reported as the detail of the "jobCompleted" event. Defaults to the
    /// job's result; orchestrators override this to report central metrics taken from the result.
    /// </summary>
    protected virtual object? GetTelemetryJobCompletedStatePayload(TResult result)
    {
        return result;
    }

    /// <summary>
    /// Hook for orchestrators to append job-specific fields to <see cref="JobContext{TState}.JobTags"/>
    /// (e.g. opportunityId for a migration validation, projectId for a transpilation). Called once per job from
    /// <see cref="InitializeTelemetryServiceTags"/>, before any event is reported, so every event of the job shares the tags.
    /// </summary>
    protected virtual void AddJobTags(JobContext<TStateData> jobContext)
    {
    }

    /// <summary>
    /// Hook for orchestrators to contribute additional entries to the shared common telemetry tags
    /// (<see cref="ITelemetryService.CommonTags"/>, written to every event of the session). Order-sensitive dimensions
    /// (e.g. bridgeMessage) must not be set here: Analytics keeps only the first event per session, so later resets
    /// would be discarded. Per-job/per-phase dimensions belong in the job tags instead.
    /// </summary>
    protected virtual void OnInitializeTelemetryServiceTags(
        string migrationProjectId,
        JobContext<TStateData> jobContext,
        TOptions options)
    {
    }

    private void InitializeTelemetryServiceTags(
        string migrationProjectId,
        JobContext<TStateData> jobContext,
        TOptions options)
    {
        // CommonTags is a plain Dictionary shared by all orchestrators, telemetry plugins and the
        // optimized-timings interceptors. The lock guards the shared reference (writes here, reads
        // elsewhere), so it only stays coherent if every accessor takes it too.
        lock (TelemetryService.CommonTags)
        {
            // These shared tags are overwritten by each job that starts, so they reflect the most
            // recently started job.
            TelemetryService.CommonTags["jobType"] = JobType;
            TelemetryService.CommonTags["migrationProjectId"] = migrationProjectId;
            // Both hooks run inside the lock, so overrides must not take other locks that could be
            // held while waiting on CommonTags.
            OnInitializeTelemetryServiceTags(migrationProjectId, jobContext, options);
            AddJobTags(jobContext);
        }
    }

    private void ReportTelemetryJobInitialState(JobContext<TStateData> jobContext)
    {
        TelemetryService.TrackEvent(
            "jobStarted",
            GetTelemetryJobInitialStatePayload(jobContext),
            tags: jobContext.JobTags
        );
    }

    private void ReportTelemetryJobCompletedState(TResult result, JobContext<TStateData> jobContext, long durationMs, bool success)
    {
        // An explicit Success and Duration are reported first so they cannot be overridden by
        // whatever properties the job's result happens to carry.
        var resultProperties = new Dictionary<string, object?>
        {
            ["Success"] = success,
            ["Duration"] = durationMs
        };

        var resultPayload = GetTelemetryJobCompletedStatePayload(result);
        if (resultPayload is not null)
        {
            const BindingFlags publicInstance = BindingFlags.Public | BindingFlags.Instance;
            // Reflection copies each non-null public instance property; a property named Success
            // or Duration is skipped so the explicit values already set are kept.
            foreach (var property in resultPayload.GetType().GetProperties(publicInstance))
            {
                object? value = property.GetValue(resultPayload);
                if (value != null)
                {
                    resultProperties.TryAdd(property.Name, value);
                }
            }
        }

        TelemetryService.TrackEvent(
            "jobCompleted",
            resultProperties,
            tags: jobContext.JobTags
        );
    }

    private void ReportTelemetryJobCompletedWithError(
        JobContext<TStateData> jobContext,
        long durationMs,
        string errorType,
        string errorMessage,
        string? errorCode = null)
    {
        var failureProperties = new Dictionary<string, object?>
        {
            ["Success"] = false,
            ["Duration"] = durationMs,
            ["ErrorType"] = errorType,
            ["ErrorMessage"] = errorMessage
        };
        // Only present for classified job failures (e.g. validation pre-flight); omit the
        // key otherwise so it serializes as an absent, queryable dimension in Analytics.
        if (!string.IsNullOrEmpty(errorCode))
            failureProperties["ErrorCode"] = errorCode;

        // Failures use the same event name as success, distinguished by Success = false.
        TelemetryService.TrackEvent("jobCompleted", failureProperties, tags: jobContext.JobTags);
    }
}
