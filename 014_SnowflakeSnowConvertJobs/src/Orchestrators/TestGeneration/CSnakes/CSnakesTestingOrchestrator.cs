/*
 * Runs a testing job through a Python generator and turns its JSON yields into a
 * `TestGenerationResult`. The job builds and serializes its input, then starts the Python run
 * through the `StartPythonRun` seam on a worker thread. While the stream is drained, each yield is
 * routed by its YieldType tag: progress yields go to the progress handler, while the result and
 * coverage payloads are captured. A cancellation token only asks Python to stop; the stream is
 * still drained to its end before the cancellation is raised. After the run, an optional coverage
 * report is built from the captured payload, and the Python result is mapped, with lists capped,
 * into the job result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using CSnakes.Runtime;
using CSnakes.Runtime.Python;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CSnakes;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.CSnakes.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Coverage;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.CSnakes;

/// <summary>
/// Orchestrates testing runs through the CSnakes/Python bridge.
/// </summary>
public class CSnakesTestingOrchestrator
    : JobOrchestratorBase<TestGenerationOptions, TestGenerationResult, TestGenerationStateData>,
        ITestGenerationOrchestrator
{
    /// <summary>
    /// The YieldType of the coverage payload yielded by the Python run.
    /// </summary>
    private const string CoverageTypeMarker = "coverage";

    /// <summary>
    /// Maximum number of failed cases echoed into the journey summary.
    /// </summary>
    private const int MaxFailedCases = 20;

    /// <summary>
    /// Maximum number of vacuous cases echoed into the journey summary.
    /// </summary>
    private const int MaxVacuousCases = 100;

    /// <summary>
    /// Maximum number of characters from a raw Python yield kept in a logged
    /// warning message.
    /// </summary>
    private const int MaxLoggedJsonLength = 500;
    /// <summary>
    /// Builds the serializable input that `StartJobAsync` sends to Python as JSON.
    /// </summary>
    private readonly ICSnakesTestingInputBuilder inputBuilder;
    /// <summary>
    /// Resolved on first use, so constructing the orchestrator, or running with a replaced
    /// `StartPythonRun`, never requests the Python environment from the container.
    /// </summary>
    private readonly Lazy<IPythonEnvironment> pythonEnvironment;
    /// <summary>
    /// Used only after the whole run, to turn the accumulated coverage payload into a report.
    /// </summary>
    private readonly ICoverageReportOrchestrator coverageReportOrchestrator;

    /// <summary>
    /// States of one drain, held in a local int and changed by compare-exchange. A run moves from
    /// `RunDraining` to exactly one of `RunCancelRequested` or `RunExhausted`, whichever comes
    /// first.
    /// </summary>
    private const int RunDraining = 0;
    private const int RunCancelRequested = 1;
    private const int RunExhausted = 2;

    /// <summary>
    /// The message used when coverage was requested but the run yielded no coverage
    /// data.
    /// </summary>
    internal const string NoCoverageDataMessage =
        "Coverage was requested but no coverage data was collected for this run.";

    /// <summary>
    /// Initializes a new instance of the <see cref="CSnakesTestingOrchestrator"/> class.
    /// </summary>
    public CSnakesTestingOrchestrator(
        IJobManager<TestGenerationResult, TestGenerationStateData> jobManager,
        ICSnakesTestingInputBuilder inputBuilder,
        IServiceProvider serviceProvider,
        ICredentialsManager credentialsManager,
        ITelemetryService telemetryService,
        ICoverageReportOrchestrator coverageReportOrchestrator,
        ILogger<CSnakesTestingOrchestrator>? logger = null)
        : base(jobManager, credentialsManager, telemetryService, logger)
    {
        this.inputBuilder = inputBuilder;
        this.coverageReportOrchestrator = coverageReportOrchestrator;
        // Only `StartCSnakesRun` reads `.Value`, so the service is looked up on the first real
        // Python run.
        this.pythonEnvironment = new Lazy<IPythonEnvironment>(() =>
            serviceProvider.GetRequiredService<IPythonEnvironment>());
        // The default seam starts a live CSnakes run; it can be reassigned to feed a fixed stream
        // instead.
        this.StartPythonRun = this.StartCSnakesRun;
    }

    /// <summary>
    /// Seam that starts a Python testing run and returns its progress stream. The
    /// seam also supplies the run's cancel request, so cancellation is testable
    /// against a deterministic stream rather than a live Python runtime.
    /// </summary>
    internal Func<string, PythonTestingRun> StartPythonRun { get; set; }

    /// <summary>
    /// One testing run against Python: its progress stream, the action that
    /// requests cancellation in Python, and the disposable that releases the
    /// CSnakes generator.
    /// </summary>
    internal sealed record PythonTestingRun(
        IEnumerable<string> Yields,
        Action RequestCancel,
        IDisposable Owner);

    /// <inheritdoc />
    public override string JobType => "Testing Orchestration";

    /// <inheritdoc />
    protected override async Task<TestGenerationResult> StartJobAsync(
        TestGenerationOptions options,
        JobContext<TestGenerationStateData> jobContext)
    {
        // Captured before input building, so the reported duration includes input building, the
        // Python run and coverage generation.
        var startTime = DateTime.UtcNow;

        try
        {
            // An input failure becomes an `InvalidOperationException`. The generic catch below
            // skips that type, so the exception propagates as is and no `ErrorMessage` is written
            // to state.
            var inputResult = await inputBuilder.BuildInputAsync(options);
            if (!inputResult.Ok)
            {
                throw new InvalidOperationException(inputResult.Error.Message);
            }

            // Relies on a successful result carrying data.
            var input = inputResult.Data!;
            // The JSON string is the only value handed to the Python side.
            var inputJson = JsonSerializer.Serialize(input, CSnakesJson.WriteOptions);

            // Python generators can block between yields. Keep that work off the async
            // caller while the progress handler still reports progress.
            var yields = await Task.Run(() => ExecutePythonTesting(inputJson, jobContext));

            // Coverage runs here, after the whole suite, from the payload Python
            // accumulated during the run.
            var coverage =
                await GenerateCoverageReportIfRequestedAsync(
                    options, yields.Coverage, jobContext.JobId, jobContext.CancellationToken);

            // Throws `InvalidOperationException` when no result yield arrived. That type also
            // passes through the catch filters unchanged.
            return MapToResult(yields.Result, options, startTime, coverage);
        }
        catch (PythonInvocationException ex)
        {
            // Prefixed so the job error names the failing orchestration.
            var userMessage = "Testing Orchestration failed: " + ex.Message;
            Logger?.LogError(ex, "CSnakes Python invocation failed for Testing Orchestration job {JobId}", jobContext.JobId);

            // Push the message into job state before the framework records the
            // failure, so the reported error is specific rather than generic.
            jobContext.ReportProgress(prevState =>
            {
                var newState = prevState.Clone();
                newState.Data.ErrorMessage = userMessage;
                return newState;
            });

            // Rethrown as `InvalidOperationException` so the generic catch below does not wrap it
            // a second time.
            throw new InvalidOperationException(userMessage, ex);
        }
        catch (Exception ex) when (ex is not InvalidOperationException and not OperationCanceledException)
        {
            // The filter leaves `InvalidOperationException` and `OperationCanceledException`
            // untouched. Already-explained failures keep their message, and cancellation still
            // reaches the framework as cancellation.
            var userMessage = "Testing Orchestration failed unexpectedly: " + ex.Message;
            Logger?.LogError(ex, "Unexpected error in CSnakes Testing Orchestration job {JobId}", jobContext.JobId);
            jobContext.ReportProgress(prevState =>
            {
                var newState = prevState.Clone();
                newState.Data.ErrorMessage = userMessage;
                return newState;
            });
            // Same state update and rethrow as the Python branch, with a different prefix.
            throw new InvalidOperationException(userMessage, ex);
        }
    }

    /// <summary>
    /// Runs synchronously on a pool thread (started by `Task.Run`) and blocks while Python works
    /// between yields.
    /// </summary>
    private RoutedYields ExecutePythonTesting(
        string inputJson,
        JobContext<TestGenerationStateData> jobContext)
    {
        // Goes through the seam, so a replaced delegate supplies the stream, the cancel action and
        // the owner together.
        var run = StartPythonRun(inputJson);
        // Disposes the generator owner after draining, including when draining throws
        // `OperationCanceledException`.
        using (run.Owner)
        {
            // A new handler per run, bound to this job's context, receives every yield that is
            // neither a result nor coverage.
            var progressHandler = new CSnakesTestingProgressHandler(jobContext, Logger);
            return DrainYields(
                run.Yields,
                progressHandler.ProcessProgress,
                jobContext.JobId,
                jobContext.CancellationToken,
                run.RequestCancel);
        }
    }

    private PythonTestingRun StartCSnakesRun(string inputJson)
    {
        // One API object supplies both the generator and the cancel request, so the cancel targets
        // the same Python side as the run.
        var tofApi = this.pythonEnvironment.Value.TofDotnetApi();
        var run = tofApi.RunTesting(inputJson);
        // The generator object serves as both the yield sequence and the disposable owner;
        // `RequestTestingCancel` is passed as a method group.
        return new PythonTestingRun(run, tofApi.RequestTestingCancel, run);
    }

    /// <summary>
    /// Drains the progress stream, honoring cooperative cancellation.
    /// </summary>
    /// <remarks>
    /// Cancelling the token only requests cancellation in Python; the stream is
    /// still drained, and a cancelled run then throws
    /// <see cref="OperationCanceledException"/>.
    /// </remarks>
    internal RoutedYields DrainYields(
        IEnumerable<string> yields,
        Action<string> onProgress,
        string jobId,
        CancellationToken cancellationToken,
        Action requestCancel)
    {
        // Request cancellation at most once, and never after the stream was exhausted.
        var runState = RunDraining;
        // Assigned inside the registration scope, so the token callback can no longer fire once
        // routing has finished.
        RoutedYields result;

        // If the token is already cancelled, `Register` runs the callback at once. Cancellation
        // requested before the first yield therefore still reaches Python.
        using (cancellationToken.Register(() =>
        {
            // Only the transition from `RunDraining` sends the request. A second callback, or a
            // cancel after exhaustion (state `RunExhausted`), does nothing.
            if (Interlocked.CompareExchange(ref runState, RunCancelRequested, RunDraining)
                == RunDraining)
            {
                // The cancel request is sent from the token's callback thread while this thread
                // keeps reading yields.
                RequestCancel(requestCancel, jobId);
            }
        }))
        {
            // `RouteYields` enumerates the wrapped stream to the end. `onExhausted` fires only if
            // Python's generator finishes before the cancel callback wins the compare-exchange.
            result = RouteYields(
                UntilExhausted(
                    yields,
                    onExhausted: () => Interlocked.CompareExchange(
                        ref runState, RunExhausted, RunDraining)),
                onProgress,
                jobId);
        }

        // `Volatile.Read` sees a state set on the callback thread. Throwing only for
        // `RunCancelRequested` means a token cancelled after the stream ended still returns the
        // full result.
        if (Volatile.Read(ref runState) == RunCancelRequested)
        {
            throw new OperationCanceledException(cancellationToken);
        }

        return result;
    }

    /// <summary>
    /// Yields the source sequence until exhaustion; exhausting it (the Python
    /// generator ran to completion) runs onExhausted.
    /// </summary>
    private static IEnumerable<string> UntilExhausted(
        IEnumerable<string> yields,
        Action onExhausted)
    {
        // A thrown exception or an early stop by the consumer skips the code after the loop, so
        // `onExhausted` marks only a complete run.
        foreach (var item in yields)
        {
            yield return item;
        }

        onExhausted();
    }

    /// <summary>
    /// An exception escaping a token callback would surface from whoever cancelled the token, or
    /// from `Register` itself when the token was already cancelled. Failures are therefore logged
    /// here and not rethrown.
    /// </summary>
    private void RequestCancel(Action requestCancel, string jobId)
    {
        try
        {
            requestCancel();
        }
        catch (Exception ex)
        {
            Logger?.LogWarning(
                ex,
                "[Testing Orchestration Job {JobId}] Python cancel request failed.",
                jobId);
        }
    }

    /// <summary>
    /// Routes each Python yield (a JSON string) to the FE-facing progress stream or
    /// captures it as the final result. Yields route by their YieldType tag.
    /// </summary>
    internal RoutedYields RouteYields(
        IEnumerable<string> yields,
        Action<string> onProgress,
        string jobId)
    {
        // Both stay null unless a matching yield parses. The later null check in `MapToResult`
        // depends on this.
        CSnakesTestingResult? result = null;
        CoveragePayload? payload = null;

        foreach (var json in yields)
        {
            // Any tag other than "result" or the coverage marker falls to the default branch and
            // is forwarded as progress.
            switch (CSnakesJson.ReadYieldType(json))
            {
                case "result":
                    // A result yield that fails to parse is dropped after `TryParseYield` logs it.
                    // An earlier result, if any, is kept.
                    if (TryParseYield<CSnakesTestingResult>(json, out var parsed))
                    {
                        if (result != null)
                        {
                            Logger?.LogWarning(
                                "[Testing Orchestration Job {JobId}] Python generator yielded multiple results. Using the latest.",
                                jobId);
                        }

                        // When several results arrive, the last one wins. For example, results A
                        // then B give B, with one warning.
                        result = parsed;
                    }
                    break;

                case CoverageTypeMarker:
                    // Coverage payloads follow the same rule: unparseable ones are dropped and the
                    // latest valid one wins.
                    if (TryParseYield<CoveragePayload>(json, out var coveragePayload))
                    {
                        if (payload != null)
                        {
                            Logger?.LogWarning(
                                "[Testing Orchestration Job {JobId}] Python generator yielded multiple coverage payloads. Using the latest.",
                                jobId);
                        }

                        payload = coveragePayload;
                    }
                    break;

                default:
                    // Forwarded as the raw JSON string; the progress handler does its own parsing.
                    onProgress(json);
                    break;
            }
        }

        return new RoutedYields(result, payload);
    }

    /// <summary>
    /// Generates the HTML coverage report for a Validate run when coverage was
    /// requested, using the payload the Python run accumulated. Coverage is
    /// best-effort: a missing payload or any failure is logged and dropped so the
    /// Validate run itself still succeeds.
    /// </summary>
    internal async Task<CoverageOutcome?> GenerateCoverageReportIfRequestedAsync(
        TestGenerationOptions options,
        CoveragePayload? payload,
        string jobId,
        CancellationToken cancellationToken)
    {
        // Only Validate options with `Coverage` set produce an outcome. Every other option type
        // returns null, meaning no coverage at all rather than unavailable coverage.
        if (options is not TestValidateOptions validateOptions || !validateOptions.Coverage)
        {
            return null;
        }

        // Coverage was asked for but the run produced nothing to report on.
        // Surface an unavailable outcome so the run still carries a reason.
        if (payload == null)
        {
            // A missing payload still yields an outcome, so the result explains why coverage is
            // absent.
            Logger?.LogWarning(
                "[Testing Orchestration Job {JobId}] Coverage was requested but the run yielded no coverage data.",
                jobId);
            return CoverageOutcome.Unavailable(NoCoverageDataMessage);
        }

        // Skips the report only when there are no procedures and Python gave reasons. With no
        // procedures and no reasons, generation still runs.
        if (payload.Procedures is null or { Count: 0 } &&
            payload.IncompleteReasons is { Count: > 0 } reasons)
        {
            // Reasons are joined with single spaces. For example, ["No units.", "Timeout."]
            // becomes "No units. Timeout.".
            var skipReason = string.Join(" ", reasons);
            Logger?.LogWarning(
                "[Testing Orchestration Job {JobId}] Coverage was requested but not collected: {SkipReason}",
                jobId,
                skipReason);
            return CoverageOutcome.Unavailable(skipReason);
        }

        try
        {
            // The run's cancellation token is passed through, so a cancelled job stops report
            // generation, which then returns null.
            var report = await coverageReportOrchestrator.GenerateAsync(
                validateOptions.ProjectRoot,
                payload,
                validateOptions.CoverageDebug,
                validateOptions.PinnedUnitIds,
                cancellationToken);
            if (!report.Ok)
            {
                Logger?.LogError(
                    "[Testing Orchestration Job {JobId}] Coverage report generation failed ({ErrorCode}); continuing without a coverage report. {ErrorMessage}",
                    jobId,
                    report.Error.Code,
                    report.Error.Message);
                // A failed report keeps its error code and message in the outcome instead of
                // failing the run.
                return CoverageOutcome.Unavailable(report.Error);
            }

            return report.Data!;
        }
        catch (OperationCanceledException)
        {
            // Cancellation during coverage returns null, like "not requested", instead of an
            // unavailable outcome, and is not rethrown.
            Logger?.LogInformation(
                "[Testing Orchestration Job {JobId}] Coverage report generation cancelled.",
                jobId);
            return null;
        }
        catch (Exception ex)
        {
            Logger?.LogError(
                ex,
                "[Testing Orchestration Job {JobId}] Coverage report generation threw; continuing without a coverage report.",
                jobId);
            // An unexpected exception becomes a TST0009 error carrying the exception message and
            // the project root, so the run still completes with an unavailable outcome.
            var error = Result.CreateError(
                "TST0009",
                ex.Message,
                ("ProjectRoot", validateOptions.ProjectRoot!));
            return CoverageOutcome.Unavailable(error);
        }
    }

    /// <summary>
    /// Returns false both for malformed JSON and for JSON that deserializes to null, such as the
    /// literal null. In either case `parsed` is null.
    /// </summary>
    internal bool TryParseYield<T>(string json, out T? parsed) where T : class
    {
        try
        {
            parsed = JsonSerializer.Deserialize<T>(json, CSnakesJson.ReadOptions);
            return parsed is not null;
        }
        catch (JsonException ex)
        {
            // Logs the target type name with the truncated raw yield.
            Logger?.LogWarning(ex, "Failed to parse {YieldType} yield from Python generator: {Json}",
                typeof(T).Name, Truncate(json));
            parsed = null;
            return false;
        }
    }

    /// <summary>
    /// Caps logged JSON at 500 characters. A 1,200-character yield logs its first 500 characters
    /// plus the truncation suffix.
    /// </summary>
    private static string Truncate(string json)
        => json.Length <= MaxLoggedJsonLength
            ? json
            : json[..MaxLoggedJsonLength] + "… (truncated)";

    internal TestGenerationResult MapToResult(
        CSnakesTestingResult? testingResult,
        TestGenerationOptions options,
        DateTime startTime,
        CoverageOutcome? coverage = null)
    {
        // A run that yielded no valid result is treated as a failed job and not as a failed test
        // outcome.
        if (testingResult == null)
        {
            throw new InvalidOperationException(
                "No result received from Python testing orchestration. The process may have ended unexpectedly.");
        }

        // `Status` is `Finished` even when `Success` is false, and `Units` mirrors `TotalCases`.
        // Counts come from Python unchanged, while the case lists are capped. For example, 35
        // failures give `Failed` = 35 but only 20 `FailedCases`.
        return new TestGenerationResult
        {
            StartTime = startTime,
            EndTime = DateTime.UtcNow,
            Success = testingResult.Success,
            TotalCases = testingResult.TotalCases,
            Passed = testingResult.Passed,
            Failed = testingResult.Failed,
            Errors = testingResult.Errors,
            NoBaseline = testingResult.NoBaseline,
            BaselineFiles = testingResult.BaselineFiles ?? new List<string>(),
            Units = testingResult.TotalCases,
            Status = JobStatus.Finished,
            UserFriendlyError = testingResult.Success
                ? null
                : FailureMessage(testingResult),
            Coverage = coverage,
            CapturedRows = testingResult.CapturedRows,
            FailedCases = MapFailedCases(testingResult.FailedCases),
            DeployRecords = MapDeployRecords(testingResult.DeployRecords),
            DeployDryRunUnits = testingResult.DeployDryRunUnits,
            Vacuous = testingResult.Vacuous,
            VacuousCases = MapVacuousCases(testingResult.VacuousCases),
            NotRun = testingResult.NotRun,
            Warnings = MapWarnings(testingResult.Warnings)
        };
    }

    /// <summary>
    /// A null list maps to an empty one; each record is copied field by field.
    /// </summary>
    private static List<EtlDeployRecord> MapDeployRecords(
        List<CSnakesDeployRecord>? records)
        => records?
               .Select(r => new EtlDeployRecord
               {
                   RunId = r.RunId,
                   Platform = r.Platform,
                   UnitId = r.UnitId,
                   ArtifactPath = r.ArtifactPath,
                   ArtifactSha256 = r.ArtifactSha256,
                   TargetLocation = r.TargetLocation,
                   Tool = r.Tool,
                   DeployedAt = r.DeployedAt
               })
               .ToList()
           ?? new List<EtlDeployRecord>();

    /// <summary>
    /// Keeps the first 20 cases in input order.
    /// </summary>
    private static List<FailedTestCase> MapFailedCases(
        List<CSnakesFailedCase>? cases)
    {
        if (cases == null || cases.Count == 0)
        {
            return new List<FailedTestCase>();
        }

        // Capacity is the smaller of the input size and the cap. Seven cases reserve 7 slots, 50
        // cases reserve 20.
        var mapped = new List<FailedTestCase>(Math.Min(cases.Count, MaxFailedCases));
        foreach (var c in cases)
        {
            // Stops at the cap instead of scanning the rest.
            if (mapped.Count >= MaxFailedCases)
            {
                break;
            }

            mapped.Add(new FailedTestCase
            {
                Name = c.Name,
                Status = c.Status,
                ErrorMessage = c.ErrorMessage,
                InfraReason = c.InfraReason
            });
        }

        return mapped;
    }

    /// <summary>
    /// Null becomes an empty array. Warnings are not capped, unlike failed and vacuous cases.
    /// </summary>
    private static IReadOnlyList<TestCaseWarning> MapWarnings(
        IReadOnlyList<CSnakesWarning>? warnings)
    {
        if (warnings == null)
        {
            return Array.Empty<TestCaseWarning>();
        }

        var mapped = new List<TestCaseWarning>();
        mapped.AddRange(warnings.Select(warning => new TestCaseWarning
        {
            Code = warning.Code,
            Message = warning.Message
        }));
        return mapped;
    }

    /// <summary>
    /// `Take` keeps the first 100 vacuous cases; null maps to an empty list.
    /// </summary>
    private static List<VacuousTestCase> MapVacuousCases(
        IReadOnlyList<CSnakesVacuousCase>? cases)
        => cases?
               .Take(MaxVacuousCases)
               .Select(c => new VacuousTestCase
               {
                   Name = c.Name,
                   Kind = c.Kind,
                   Reason = c.Reason
               })
               .ToList()
           ?? new List<VacuousTestCase>();

    /// <summary>
    /// The result's own error when the run actually produced case outcomes,
    /// otherwise the resolved job failure message.
    /// </summary>
    private static string? FailureMessage(CSnakesTestingResult testingResult)
    {
        // When cases ran, the result's own message is used, and a blank message becomes null.
        if (HasCaseOutcome(testingResult))
        {
            return string.IsNullOrWhiteSpace(testingResult.ErrorMessage)
                ? null
                : testingResult.ErrorMessage;
        }

        // With no case outcomes at all, the message comes from the shared job failure resolver.
        return JobMessages.ResolveFailureMessage(testingResult.ErrorMessage);
    }

    /// <summary>
    /// True if any count is positive or any baseline file is listed. For example, zero cases with
    /// one baseline file still counts as an outcome.
    /// </summary>
    private static bool HasCaseOutcome(CSnakesTestingResult testingResult)
        => testingResult.TotalCases > 0
           || testingResult.Passed > 0
           || testingResult.Failed > 0
           || testingResult.Errors > 0
           || testingResult.NoBaseline > 0
           || (testingResult.BaselineFiles?.Count ?? 0) > 0;

    /// <summary>
    /// Prefers the message that `StartJobAsync` wrote into state before rethrowing, falling back to
    /// the base lookup when it is null or empty.
    /// </summary>
    protected override string? GetErrorMessageFromState(JobContext<TestGenerationStateData> jobContext) =>
        !string.IsNullOrEmpty(jobContext.State.Data?.ErrorMessage)
            ? jobContext.State.Data.ErrorMessage
            : base.GetErrorMessageFromState(jobContext);

    /// <inheritdoc />
    public override TestGenerationStateData CreateInitialState(TestGenerationOptions options) =>
        new TestGenerationStateData();

    /// <inheritdoc />
    protected override object GetTelemetryJobInitialStatePayload(
        JobContext<TestGenerationStateData> jobContext) =>
        new
        {
            total_cases = jobContext.State.Data.TotalCases
        };

    /// <inheritdoc />
    protected override object GetTelemetryJobCompletedStatePayload(TestGenerationResult result) =>
        new
        {
            started_at = result.StartTime,
            completed_at = result.EndTime,
            success = result.Success,
            total_cases = result.TotalCases,
            passed = result.Passed,
            failed = result.Failed,
            errors = result.Errors
        };
}
