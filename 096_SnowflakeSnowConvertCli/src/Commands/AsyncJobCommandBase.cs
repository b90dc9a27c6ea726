using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Commands.Settings;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands;

/// <summary>
/// Base class for commands that execute jobs asynchronously.
/// Submits the job and, when <see cref="ShouldWatch"/> is true, streams state changes until it
/// reaches a terminal state. When false (the default) the command returns right after the
/// job is submitted, leaving it running remotely; the caller is expected to poll it later.
/// </summary>
public abstract class AsyncJobCommandBase<TOptions, TLoadingOptions, TState, TResult, TSettings>
    : JobCommandBase<TOptions, TState, TResult, TSettings>
    where TOptions : class
    where TLoadingOptions : class
    where TState : class, ICloneable<TState>
    where TResult : class
    where TSettings : CommandSettings
{
    /// <summary>
    /// Set once the command returns without watching, so IsJobCompleted reports the job as still
    /// running.
    /// </summary>
    private bool returnedWhileJobStillRunning;

    /// <summary>
    /// Internal so callers can recognize the interrupted-watch failure by its message.
    /// </summary>
    internal const string InterruptedWatchMessage = "Interrupted before the job finished; stopped watching it.";

    /// <summary>
    /// The query a command needs to watch a job it did not submit in-process: its options for
    /// loading its state.
    /// </summary>
    /// <param name="options">The options the CLI parsed for the command.</param>
    /// <param name="remoteJobId">The id of the job to watch.</param>
    /// <returns>The options to load the job's state with.</returns>
    protected abstract TLoadingOptions CreateLoadingOptions(TOptions options, string remoteJobId);

    /// <summary>
    /// The id, on the remote runner, of the job a submitted <paramref name="state"/> is about.
    /// </summary>
    /// <param name="state">The state the job was submitted with.</param>
    /// <returns>The remote job id.</returns>
    protected abstract string GetRemoteJobId(JobState<TState> state);

    /// <summary>
    /// Job orchestrator with async support for polling state changes and executing operations.
    /// </summary>
    protected IAsyncJobOrchestrator<TOptions, TLoadingOptions, TResult, TState> Orchestrator { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="AsyncJobCommandBase{TOptions, TLoadingOptions, TState, TResult, TSettings}"/> class.
    /// </summary>
    /// <param name="orchestrator">Async job orchestrator that handles the business logic</param>
    /// <param name="writer">Result writer for formatting output</param>
    /// <param name="dependencies">Common command dependencies bundled together for constructor injection</param>
    protected AsyncJobCommandBase(
        IAsyncJobOrchestrator<TOptions, TLoadingOptions, TResult, TState> orchestrator,
        IResultWriter<TOptions, TResult> writer,
        CommandDependencies dependencies)
        : base(orchestrator, writer, dependencies)
    {
        Orchestrator = orchestrator;
    }

    /// <summary>
    /// Whether <see cref="RunJobAsync"/> streams the job's state and waits for it to reach a
    /// terminal state before returning. When false the command returns as soon as the job is
    /// submitted, leaving it running remotely for the caller to poll later.
    /// </summary>
    /// <remarks>Defaults to <c>false</c>.</remarks>
    protected virtual bool ShouldWatch => false;

    /// <summary>
    /// Completes the watch of a job that did not run under this process, or returns a failure
    /// explaining the runner could not be handed the job.
    /// </summary>
    /// <param name="migrationProjectId">The project's public id.</param>
    /// <param name="remoteJobId">The id the job was given on the remote runner.</param>
    /// <param name="loadingOptions">The loading options for the job.</param>
    /// <returns>The subprocess's result, or <c>null</c> to watch the state file here.</returns>
    /// <remarks>
    /// Defaults to returning <c>null</c>.
    /// </remarks>
    protected virtual Task<JobResult<TResult>>? CompleteFromExternalProcessAsync(
        string migrationProjectId,
        string remoteJobId,
        TLoadingOptions loadingOptions)
    {
        // A null task makes RunJobAsync fall back to PollUntilTerminalAsync; a non-null task
        // replaces local polling entirely.
        return null;
    }

    /// <summary>
    /// Clock used to meter <see cref="PickupTimeout"/>.
    /// </summary>
    /// <remarks>
    /// Defaults to the system clock; tests substitute a fake to advance time without sleeping.
    /// </remarks>
    internal TimeProvider TimeProvider { get; set; } = TimeProvider.System;

    /// <summary>
    /// How long the command waits for a job to be picked up before giving up on it.
    /// </summary>
    /// <remarks>
    /// Defaults to <see cref="Timeout.InfiniteTimeSpan"/>, disabling the limit.
    /// </remarks>
    protected virtual TimeSpan PickupTimeout => Timeout.InfiniteTimeSpan;

    /// <summary>
    /// Whether an observed state has the job still waiting to be picked up.
    /// </summary>
    /// <remarks>
    /// Defaults to <c>false</c>: a command that does not opt in is never timed out, so one whose
    /// orchestrator does not watch a file cannot be cut short by a limit meant for another.
    /// </remarks>
    protected virtual bool IsAwaitingPickup(JobState<TState> state) => false;

    /// <summary>
    /// Fires when the process running the job's handler can no longer deliver its completion.
    /// </summary>
    /// <remarks>
    /// Defaults to <see cref="CancellationToken.None"/>, which never fires: a command that does
    /// not opt in keeps watching until its state says otherwise. A command that opts in reports
    /// a failure instead of waiting on an exit the runner never signalled.
    /// </remarks>
    protected virtual CancellationToken JobRunnerExited => CancellationToken.None;

    /// <summary>
    /// Builds the failure returned when the job could not be picked up within the limit the
    /// process running it declared.
    /// </summary>
    /// <param name="remoteJobId">The id the job was given on the remote runner.</param>
    /// <param name="waited">How long the command watched it end up waiting.</param>
    /// <returns>The failure to return.</returns>
    protected virtual JobResult<TResult> OnPickupTimedOut(string remoteJobId, TimeSpan waited)
    {
        return JobResult<TResult>.Failure(
            JobErrorKind.Internal,
            $"Job {remoteJobId} waited {waited.TotalMinutes:0.#} min for something to pick it up; stopped watching it.");
    }

    /// <summary>
    /// Builds the failure returned when the process running the job's handler exited before the
    /// job finished.
    /// </summary>
    /// <param name="remoteJobId">The id the job was given on the remote runner.</param>
    /// <returns>The failure to return.</returns>
    protected virtual JobResult<TResult> OnJobRunnerExited(string remoteJobId)
    {
        return JobResult<TResult>.Failure(
            JobErrorKind.Internal,
            $"The local process running job {remoteJobId} exited before it finished; stopped watching it.");
    }

    /// <summary>
    /// Whether the live progress bar should be displayed.
    /// It's only shown when we are watching a job (synchronously executing it).
    /// When the job is submitted for async execution, the state refreshes are too fast and
    /// produce a large amount of garbage lines, so it's preferable to hide it and let
    /// the user check the progress later with the status command.
    /// </summary>
    protected override bool ShowProgressBar => ShouldWatch && base.ShowProgressBar;

    /// <summary>
    /// Determines whether the remote job has been successfully created and registered.
    /// Override this to implement custom creation validation logic.
    /// </summary>
    /// <param name="state">The current job state after the job creation is completed.</param>
    /// <returns>true if the job was created successfully and a remote job ID exists; otherwise, false.</returns>
    protected virtual bool IsRemoteJobCreated(JobState<TState> state) => state.Status != JobStatus.NotCreated;

    /// <summary>
    /// Determines if the job has been completed based on its result.
    /// </summary>
    protected override bool IsJobCompleted(JobResult<TResult> result) => !returnedWhileJobStillRunning;

    /// <summary>
    /// Called after the async job is started with its remote job ID.
    /// </summary>
    /// <param name="migrationProjectId">The migration project ID</param>
    /// <param name="remoteJobId">The remote job ID for tracking</param>
    /// <param name="jobOptions">The job options that were used when starting the job</param>
    protected virtual Task OnJobStartedAsync(string migrationProjectId, string remoteJobId, TOptions jobOptions)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Called, when the command watches the job, with the job info observed as the job was
    /// started, so it can be persisted. The <paramref name="initialState"/> reflects the job
    /// state at submission and may already contain info from a previous execution of the same
    /// project (manual mode), so it must be treated as advisory only.
    /// </summary>
    /// <param name="remoteJobId">The remote job ID</param>
    /// <param name="initialState">The job state at submission</param>
    protected virtual void OnJobInfoAvailable(string remoteJobId, TResult initialState)
    {
    }

    protected override async Task<JobResult<TResult>> RunJobAsync(string migrationProjectId, TOptions jobOptions)
    {
        JobState<TState>? lastState = null;

        // When watching, no spinner is used, because the progress bar from ProcessStateChanged is
        // shown instead.
        var startResult = ShouldWatch
            ? await Orchestrator.StartJob(migrationProjectId, jobOptions, state =>
            {
                ProcessStateChanged(state);
                // StartJob is awaited, so lastState holds the last state the callback reported
                // when the start completes.
                lastState = state;
            })
            : await Console.Status()
                .Spinner(Spinner.Known.Default)
                .SpinnerStyle(new Style(Color.SteelBlue1))
                .StartAsync("Starting job...", async ctx =>
                    await Orchestrator.StartJob(migrationProjectId, jobOptions, state =>
                    {
                        ProcessStateChanged(state);
                        lastState = state;
                        // Falls back to the status name when the state has no message; markup is
                        // escaped so brackets in the message are not read as Spectre markup.
                        var message = state.Message ?? state.Status.ToString();
                        ctx.Status("State: " + Markup.Escape(message));
                    }));

        if (!startResult.TryGetData(out var jobId))
        {
            // A start failure with no error is reported as Unknown, with a generic message.
            return JobResult<TResult>.Failure(
                startResult.Error?.Kind ?? JobErrorKind.Unknown,
                startResult.Error?.Message ?? "Job failed to start",
                startResult.Error?.Details);
        }

        Logger.LogInformation("Job {JobId} created successfully (internal ID)", jobId);

        // The callback never ran, so there is no state to take a remote id from.
        if (lastState == null)
        {
            Logger.LogError("Job {JobId} state is null after creation", jobId);
            return JobResult<TResult>.Failure(
                JobErrorKind.OperationFailed,
                "Job state is null after creation");
        }

        // Checked before GetRemoteJobId, so overrides may assume a created job.
        if (!IsRemoteJobCreated(lastState))
        {
            Logger.LogError("Job {JobId} was not created on the remote server: {Message}", jobId, lastState.Message);
            return JobResult<TResult>.Failure(
                JobErrorKind.Internal,
                lastState.Message);
        }

        var remoteJobId = GetRemoteJobId(lastState);
        Logger.LogInformation("Remote job ID: {RemoteJobId}", remoteJobId);

        // Runs in both the watching and the non-watching mode, before any waiting.
        await OnJobStartedAsync(migrationProjectId, remoteJobId, jobOptions);

        // Uses the submission-time state, which may carry data from an earlier run of the same
        // project.
        if (ShouldWatch && lastState.Data is TResult stateInfo)
        {
            OnJobInfoAvailable(remoteJobId, stateInfo);
        }

        if (!ShouldWatch)
        {
            Logger.LogInformation("Job {RemoteJobId} started. Use 'status' command to check progress.", remoteJobId);
            returnedWhileJobStillRunning = true;
            // Falls back to GetJobResult with the internal job id when the last state carries no
            // data of the expected type.
            return lastState.Data is TResult result
                ? JobResult<TResult>.Success(result)
                : Orchestrator.GetJobResult(migrationProjectId, jobId);
        }

        var loadingOptions = CreateLoadingOptions(jobOptions, remoteJobId);

        // The external completion takes precedence; if it returns null, the state is polled here.
        var finalResult = await (CompleteFromExternalProcessAsync(migrationProjectId, remoteJobId, loadingOptions)
                                 ?? PollUntilTerminalAsync(migrationProjectId, remoteJobId, loadingOptions));

        // Called with the failure result too, including after timeouts, interruptions and runner
        // exits.
        await OnJobCompletedAsync(migrationProjectId, remoteJobId, finalResult);

        return finalResult;
    }

    /// <summary>
    /// Meters <see cref="AsyncJobCommandBase{TOptions, TLoadingOptions, TState, TResult, TSettings}.PickupTimeout"/>.
    /// </summary>
    /// <remarks>
    /// The clock runs only while the observed states have the job waiting to be picked up, and
    /// starts over once a state shows it is no longer waiting.
    /// </remarks>
    private sealed class PickupClock(TimeProvider timeProvider, TimeSpan limit)
    {
        private readonly System.Threading.Lock gate = new();
        private long? awaitingSince;

        /// <summary>
        /// Reports whether the job has now waited past the limit, given the state just observed.
        /// </summary>
        /// <param name="awaitingPickup">Whether the observed state has the job still waiting to be picked up.</param>
        /// <returns>How long the job has waited, once it has gone past the limit.</returns>
        public TimeSpan? Observe(bool awaitingPickup)
        {
            // An infinite limit disables metering entirely; the lock and the clock are never
            // touched.
            if (limit == Timeout.InfiniteTimeSpan)
            {
                return null;
            }

            // The state callback may run on different threads, so reads and writes of
            // awaitingSince are serialized.
            using var _ = gate.EnterScope();

            if (!awaitingPickup)
            {
                // Any state that shows the job is no longer waiting resets the clock, so a later
                // wait starts from zero rather than adding to the earlier one.
                awaitingSince = null;
                return null;
            }

            var now = timeProvider.GetTimestamp();
            // The first waiting state starts the clock; later waiting states keep the original
            // start. The first call therefore measures zero elapsed time.
            var since = awaitingSince ??= now;

            var waited = timeProvider.GetElapsedTime(since, now);
            // With a 5 minute limit, a job first seen waiting at t=0 and seen again at t=5m
            // returns 5m; seen at t=4m59s, it returns null.
            return waited >= limit ? waited : null;
        }
    }

    /// <summary>
    /// Streams a submitted job's states until it reaches a terminal state.
    /// </summary>
    /// <param name="migrationProjectId">The project's public id.</param>
    /// <param name="remoteJobId">The id the job was given on the remote runner.</param>
    /// <param name="loadingOptions">The options to load its state with.</param>
    /// <returns>The result the job finished with.</returns>
    /// <remarks>
    /// A job that fails or times out waiting comes back as a failed result.
    /// </remarks>
    private async Task<JobResult<TResult>> PollUntilTerminalAsync(
        string migrationProjectId,
        string remoteJobId,
        TLoadingOptions loadingOptions)
    {
        // Set only by the callback, and only on the first terminal state; later terminal states
        // are ignored by TrySetResult.
        var jobCompletionSource = new TaskCompletionSource<JobState<TState>>(
            TaskCreationOptions.RunContinuationsAsynchronously);
        // Continuations run asynchronously so that TrySetResult, called inside the state callback,
        // does not resume the awaiting watch loop on the orchestrator's callback thread.
        var pickupTimedOut = new TaskCompletionSource<TimeSpan>(
            TaskCreationOptions.RunContinuationsAsynchronously);
        var pickupClock = new PickupClock(TimeProvider, PickupTimeout);

        var watchResult = await Orchestrator.WatchJobAsync(
            migrationProjectId,
            remoteJobId,
            loadingOptions,
            state =>
            {
                ProcessStateChanged(state);

                // A terminal state is checked before the pickup clock, so a job that finishes is
                // never reported as timed out by the same state.
                if (state.Status.IsTerminal())
                {
                    jobCompletionSource.TrySetResult(state);
                }
                else if (pickupClock.Observe(IsAwaitingPickup(state)) is { } waited)
                {
                    // TrySetResult keeps the first overrun; states observed after the limit has
                    // passed do not replace the waited time.
                    pickupTimedOut.TrySetResult(waited);
                }
            },
            true);

        if (!watchResult.Ok)
        {
            Logger.LogError("Failed to watch job {RemoteJobId}: {Error}", remoteJobId, watchResult.Error?.Message);
            return JobResult<TResult>.Failure(
                JobErrorKind.Internal,
                watchResult.Error?.Message ?? "Failed to watch job");
        }

        // Every way out below must call StopPollingStateChanges before returning.
        // The wait ends on an interruption or when the process running the job exits.
        var runnerExited = JobRunnerExited;
        // Linked so that either a user interruption or the runner's exit ends the wait; disposed
        // when the method returns.
        using var watchEnded = CancellationTokenSource.CreateLinkedTokenSource(
            ExecutionCancellationToken, runnerExited);

        Task completed;
        try
        {
            // WaitAsync cancels only this wait, not the watch; the polling keeps running until
            // StopPollingStateChanges is called on each path below.
            completed = await Task.WhenAny(jobCompletionSource.Task, pickupTimedOut.Task)
                .WaitAsync(watchEnded.Token);
        }
        catch (OperationCanceledException) when (ExecutionCancellationToken.IsCancellationRequested)
        {
            Orchestrator.StopPollingStateChanges(migrationProjectId, remoteJobId);

            Logger.LogWarning(
                "Stopped watching job {RemoteJobId}: interrupted before it finished.",
                remoteJobId);

            return JobResult<TResult>.Failure(
                JobErrorKind.Internal,
                InterruptedWatchMessage);
        }
        catch (OperationCanceledException) when (runnerExited.IsCancellationRequested)
        {
            Orchestrator.StopPollingStateChanges(migrationProjectId, remoteJobId);

            Logger.LogError(
                "Stopped watching job {RemoteJobId}: the local process running it exited.",
                remoteJobId);

            return OnJobRunnerExited(remoteJobId);
        }

        // The wait ended normally, so either the job reached a terminal state or the pickup limit
        // was hit; polling is stopped in both cases.
        Orchestrator.StopPollingStateChanges(migrationProjectId, remoteJobId);

        if (completed == pickupTimedOut.Task)
        {
            // Result does not block here because WhenAny returned this task as already completed.
            var waited = pickupTimedOut.Task.Result;
            Logger.LogError(
                "Stopped watching job {RemoteJobId}: it waited {Waited} for pickup, past the limit of {Limit}.",
                remoteJobId,
                waited,
                PickupTimeout);

            return OnPickupTimedOut(remoteJobId, waited);
        }

        // Reached only when jobCompletionSource completed, so Result holds the terminal state.
        return BuildWatchResult(migrationProjectId, remoteJobId, jobCompletionSource.Task.Result);
    }

    /// <summary>
    /// Interprets the state a job ended the watch with.
    /// </summary>
    /// <param name="migrationProjectId">The project's public id.</param>
    /// <param name="remoteJobId">The id the job was given on the remote runner.</param>
    /// <param name="finalState">The state the watch last saw the job in.</param>
    /// <returns>The result the job finished with.</returns>
    private JobResult<TResult> BuildWatchResult(string migrationProjectId, string remoteJobId, JobState<TState> finalState)
    {
        if (finalState.Data is TResult jobResult)
        {
            // Any other terminal status carrying data is reported as a failure; Finished follows Completed.
            if (finalState.Status is JobStatus.Completed or JobStatus.Finished)
            {
                Logger.LogInformation("Job completed successfully: {RemoteJobId}", remoteJobId);

                var taskResult = JobResult<TResult>.Success(jobResult);
                return taskResult;
            }
            else
            {
                var errorMessage = finalState.Message ?? "Job failed";
                Logger.LogWarning("Job failed: {RemoteJobId} - {Error}", remoteJobId, errorMessage);
                var taskResult = JobResult<TResult>.Failure(JobErrorKind.Internal, errorMessage);

                return taskResult;
            }
        }

        // Data was not of the type we expected. This is a bit improbable, but we provide a
        // fallback gracefully
        Logger.LogWarning("Final state data is not of expected type, falling back to GetJobResult");
        // Here GetJobResult is passed the remote id, whereas RunJobAsync passes the internal job
        // id.
        return Orchestrator.GetJobResult(migrationProjectId, remoteJobId);
    }

    /// <summary>
    /// Called after the async job completes with its final state.
    /// </summary>
    protected virtual Task OnJobCompletedAsync(string migrationProjectId, string remoteJobId, JobResult<TResult> result)
    {
        return Task.CompletedTask;
    }
}
