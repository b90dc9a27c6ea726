/*
 * Drives a Python generator of JSON strings from a blocking loop that enforces two deadlines: a
 * step timeout, reset only by work yields, and a heartbeat silence timeout, reset by any yield.
 * Each MoveNext runs on a pool task that is waited on only until the nearer deadline; if that task
 * is still running, it is kept and waited on again in the next pass instead of being restarted.
 * Work yields go to CSnakesProgressHandler, and the loop stops when the generator ends or the
 * handler holds a result. Once the handler has captured an error sentinel, any exception other
 * than a cancellation is rewrapped as DvStructuredException.
 */
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Exceptions;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Models;
using DvOptions = Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Models.DataValidationOptions;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes;

internal static class CSnakesGeneratorConsumer
{
    private const string HeartbeatType = "heartbeat";

    public static void Consume(
        IEnumerator<string> generator,
        TimeSpan stepTimeout,
        TimeSpan heartbeatSilenceTimeout,
        JobContext<DataValidationStateData> jobContext,
        CSnakesProgressHandler progressHandler,
        ILogger logger,
        Func<Task<bool>, int, CancellationToken, bool>? waitForMoveNext = null)
    {
        // By default Task.Wait is used: it returns false on timeout, throws
        // OperationCanceledException when the job token fires, and throws AggregateException when
        // MoveNext faulted.
        waitForMoveNext ??= (task, timeoutMs, token) => task.Wait(timeoutMs, token);

        // A zero or negative step timeout is replaced by the default from the options, so the loop
        // always has a finite step deadline.
        if (stepTimeout <= TimeSpan.Zero)
        {
            stepTimeout = DvOptions.DefaultStepTimeout;
        }

        // Start of consumption, used only to compute the elapsed milliseconds carried by the
        // cancellation exceptions.
        var stopwatch = DateTime.UtcNow;
        var lastWorkAt = stopwatch;
        var lastBeatAt = stopwatch;
        Task<bool>? pendingMoveNext = null;

        try
        {
            while (true)
            {
                var now = DateTime.UtcNow;
                var silence = now - lastBeatAt;
                var elapsed = now - lastWorkAt;

                // Silence is checked first, so when both deadlines have passed the reason given is
                // HeartbeatTimeout.
                if (silence >= heartbeatSilenceTimeout)
                {
                    throw new DvOperationCanceledException(
                        jobContext.JobId,
                        (long)(now - stopwatch).TotalMilliseconds,
                        lastBeatAt,
                        DvOperationCanceledException.CancellationReason.HeartbeatTimeout);
                }

                if (elapsed >= stepTimeout)
                {
                    throw new DvOperationCanceledException(
                        jobContext.JobId,
                        (long)(now - stopwatch).TotalMilliseconds,
                        lastBeatAt,
                        DvOperationCanceledException.CancellationReason.StepTimeout);
                }

                // The wait lasts until the nearer deadline. For example, with a 60 s heartbeat
                // limit and 50 s of silence, 10 s remain; with a 300 s step limit and 50 s
                // elapsed, 250 s remain; so the wait is 10,000 ms. Ceiling rounds a remainder such
                // as 0.3 ms up to 1 ms rather than down to 0.
                var silenceRemaining = heartbeatSilenceTimeout - silence;
                var elapsedRemaining = stepTimeout - elapsed;
                var nextPollDeadline = silenceRemaining <= elapsedRemaining ? silenceRemaining : elapsedRemaining;
                var runningTotalMs = (int)Math.Ceiling(nextPollDeadline.TotalMilliseconds);

                // A task still pending from a timed-out wait is reused, so MoveNext is never
                // started twice at the same time.
                pendingMoveNext ??= Task.Run(() => generator.MoveNext());

                bool didComplete;
                try
                {
                    // False means the wait ran out; the next pass re-checks the deadlines, at
                    // least one of which has now been reached.
                    didComplete = waitForMoveNext(pendingMoveNext, runningTotalMs, jobContext.CancellationToken);
                }
                catch (OperationCanceledException)
                {
                    throw new DvOperationCanceledException(
                        jobContext.JobId,
                        (long)(DateTime.UtcNow - stopwatch).TotalMilliseconds,
                        lastBeatAt,
                        DvOperationCanceledException.CancellationReason.Cancelled);
                }
                catch (AggregateException wrappedCancel)
                    when (wrappedCancel.InnerException is not null)
                {
                    pendingMoveNext = null;
                    // Rethrows the faulting inner exception with its original stack; the following
                    // throw only satisfies the compiler's flow analysis.
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(wrappedCancel.InnerException).Throw();
                    throw;
                }

                if (didComplete)
                {
                    bool hasNext;
                    try
                    {
                        hasNext = pendingMoveNext.Result;
                    }
                    catch (AggregateException moveNextEx)
                        when (moveNextEx.InnerException is not null)
                    {
                        pendingMoveNext = null;
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(moveNextEx.InnerException).Throw();
                        throw;
                    }
                    // Cleared so that the next pass starts a fresh MoveNext.
                    pendingMoveNext = null;
                    if (!hasNext)
                    {
                        break;
                    }

                    var json = generator.Current;
                    // Unparsable JSON or a missing type gives null, so that yield is treated as
                    // work, not as a heartbeat.
                    var type = TryGetType(json, logger, jobContext.JobId);
                    now = DateTime.UtcNow;

                    if (type == HeartbeatType)
                    {
                        lastBeatAt = now;
                    }
                    else
                    {
                        // A work yield resets both clocks, because it also proves the generator is
                        // alive.
                        lastBeatAt = now;
                        lastWorkAt = now;

                        progressHandler.ProcessYield(json);

                        // Consumption stops as soon as a final result is recorded, even if the
                        // generator could yield more.
                        if (progressHandler.Result != null)
                        {
                            break;
                        }
                    }
                }
            }
        }
        catch (Exception ex) when (progressHandler.ErrorSentinel != null && ex is not OperationCanceledException)
        {
            throw new DvStructuredException(progressHandler.ErrorSentinel, ex);
        }
    }

    /// <summary>
    /// Returns the string value of the root "type" property, or null when that property is absent
    /// or the JSON fails to parse; parse failures are logged as warnings rather than thrown.
    /// </summary>
    private static string? TryGetType(string json, ILogger logger, string jobId)
    {
        try
        {
            using var doc = JsonDocument.Parse(json);
            if (doc.RootElement.TryGetProperty("type", out var typeProp))
            {
                return typeProp.GetString();
            }
        }
        catch (JsonException ex)
        {
            logger.LogWarning(ex,
                "[Data Validation Job {JobId}] Failed to parse yielded JSON from Python generator.",
                jobId);
        }

        return null;
    }
}
