using System.Collections.Concurrent;
using Microsoft.Extensions.Logging;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common;

/// <summary>
/// Base for orchestrators whose job keeps running outside this process once started (a workflow
/// in Snowflake). The start runs like any job; afterwards <see cref="WatchJobAsync"/> reads the
/// remote state through <see cref="FetchStateAsync"/> and hands every read to
/// <see cref="ReactToStateChangeAsync"/>, which updates the job context (and so the listener) and
/// says whether the job must still be watched.
/// </summary>
/// <typeparam name="TOptions">Options the job is started with.</typeparam>
/// <typeparam name="TLoadingOptions">Options needed to read the remote state of a started job.</typeparam>
/// <typeparam name="TStateData">State (and result) of the job.</typeparam>
/// <typeparam name="TParsingData">What one read of the remote state yields.</typeparam>
public abstract class AsyncJobOrchestratorBase<TOptions, TLoadingOptions, TStateData, TParsingData>
    : JobOrchestratorBase<TOptions, TStateData, TStateData>,
      IAsyncJobOrchestrator<TOptions, TLoadingOptions, TStateData, TStateData>
    where TOptions : class
    where TLoadingOptions : class
    where TStateData : class, ICloneable<TStateData>
{
    /// <summary>
    /// Time between two reads of the remote state while a job is watched.
    /// </summary>
    protected static readonly TimeSpan DefaultPollingInterval = TimeSpan.FromSeconds(5);

    private readonly ConcurrentDictionary<string, CancellationTokenSource> pollers = new();

    protected AsyncJobOrchestratorBase(
        IJobManager<TStateData, TStateData> jobManager,
        ICredentialsManager credentialsManager,
        ITelemetryService telemetryService,
        ILogger<JobOrchestratorBase<TOptions, TStateData, TStateData>>? logger = null)
        : base(jobManager, credentialsManager, telemetryService, logger)
    {
    }

    protected virtual TimeSpan PollingInterval => DefaultPollingInterval;

    /// <summary>
    /// Reads the remote state of the job once.
    /// </summary>
    protected abstract Task<Result<TParsingData>> FetchStateAsync(
        string migrationProjectId,
        string jobId,
        TLoadingOptions loadingOptions);

    /// <summary>
    /// Applies one read of the remote state to the job context. Returns true while the job must
    /// still be watched, false once it reached its end.
    /// </summary>
    protected abstract Task<bool> ReactToStateChangeAsync(
        JobContext<TStateData> jobContext,
        Result<TParsingData> newState);

    public async Task<Result<TStateData>> WatchJobAsync(
        string migrationProjectId,
        string jobId,
        TLoadingOptions loadingOptions,
        Action<JobState<TStateData>> onStateChanged,
        bool awaitCompletion = false)
    {
        // A new watch of the same job replaces the one before it.
        StopPollingStateChanges(migrationProjectId, jobId);

        var fetched = await FetchStateAsync(migrationProjectId, jobId, loadingOptions);
        if (!fetched.TryRead(out var fetchedData, out var fetchError))
        {
            Logger.LogWarning("Could not read the state of job {JobId}: {Error}", jobId, fetchError.Message);
            return Result<TStateData>.Failure(fetchError);
        }

        // The job is (re)attached to this listener. A job started elsewhere is loaded from the
        // state just read.
        var currentState = JobManager.GetJob(migrationProjectId, jobId)?.State.Data
            ?? fetchedData as TStateData
            ?? throw new InvalidOperationException(
                $"Job {jobId} is not known here and its remote state cannot serve as its job state.");
        var jobContext = JobManager.LoadJob(migrationProjectId, jobId, onStateChanged, currentState.Clone());

        var keepWatching = await ReactToStateChangeAsync(jobContext, fetched);
        if (awaitCompletion && keepWatching)
        {
            StartPolling(migrationProjectId, jobId, loadingOptions, jobContext);
        }

        return Result<TStateData>.Success(jobContext.State.Data);
    }

    public void StopPollingStateChanges(string migrationProjectId, string jobId)
    {
        if (pollers.TryRemove(GetPollerKey(migrationProjectId, jobId), out var poller))
        {
            poller.Cancel();
        }
    }

    private void StartPolling(
        string migrationProjectId,
        string jobId,
        TLoadingOptions loadingOptions,
        JobContext<TStateData> jobContext)
    {
        var key = GetPollerKey(migrationProjectId, jobId);
        var poller = new CancellationTokenSource();
        pollers[key] = poller;
        var token = poller.Token;

        _ = Task.Run(async () =>
        {
            try
            {
                while (!token.IsCancellationRequested)
                {
                    await Task.Delay(PollingInterval, token);

                    Result<TParsingData> next;
                    try
                    {
                        next = await FetchStateAsync(migrationProjectId, jobId, loadingOptions);
                    }
                    catch (Exception ex) when (ex is not OperationCanceledException)
                    {
                        // A failed read is retried on the next round; the job itself did not fail.
                        Logger.LogWarning("Reading the state of job {JobId} failed, will retry: {Error}", jobId, ex.Message);
                        continue;
                    }

                    if (token.IsCancellationRequested || !await ReactToStateChangeAsync(jobContext, next))
                    {
                        break;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Stopped through StopPollingStateChanges.
            }
            catch (Exception ex)
            {
                Logger.LogError("Watching job {JobId} stopped on an error: {Error}", jobId, ex.Message);
            }
            finally
            {
                pollers.TryRemove(new KeyValuePair<string, CancellationTokenSource>(key, poller));
            }
        });
    }

    private static string GetPollerKey(string migrationProjectId, string jobId) => $"{migrationProjectId}:{jobId}";
}
