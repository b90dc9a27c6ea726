/*
 * Runs a data validation job by turning the job options into a JSON input, handing it to a Python
 * generator through a lazily resolved Python environment, and mapping the final yielded result
 * into a DataValidationResult. StartJobAsync sets a trace id, resolves or writes a config file and
 * builds the input. It then runs ExecutePythonValidation on a pool thread, where
 * CSnakesGeneratorConsumer drives the generator and feeds each yield to a CSnakesProgressHandler.
 * Failures become DataValidationException, and their message, error code and details are stored in
 * the job state so that GetErrorMessageFromState and GetErrorKindFromState can report them later.
 */
using System.Text.Json;
using CSnakes.Runtime;
using CSnakes.Runtime.Python;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CSnakes;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Exceptions;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using DvOptions = Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Models.DataValidationOptions;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes;

/// <summary>
/// CSnakes-based orchestrator for Data Validation.
/// Uses a single function call to Python
/// and supports progress reporting via generator yields.
/// </summary>
public class CSnakesDataValidationOrchestrator 
    : JobOrchestratorBase<DvOptions, DataValidationResult, DataValidationStateData>, IDataValidationOrchestrator
{
    /// <summary>
    /// Longest gap allowed between any two yields, heartbeat or work, before the consumer aborts
    /// with a heartbeat timeout; it is checked alongside the per-job step timeout from the options.
    /// </summary>
    private static readonly TimeSpan HeartbeatSilenceTimeout = TimeSpan.FromSeconds(60);

    private readonly DataValidationConfigWriter configWriter;
    private readonly CSnakesDataValidationInputBuilder inputBuilder;
    private readonly Lazy<IPythonEnvironment> pythonEnvironment;

    public CSnakesDataValidationOrchestrator(
        IJobManager<DataValidationResult, DataValidationStateData> jobManager,
        DataValidationConfigWriter configWriter,
        CSnakesDataValidationInputBuilder inputBuilder,
        IServiceProvider serviceProvider,
        ICredentialsManager credentialsManager,
        Miberia.Common.TelemetryMonitor.Interfaces.ITelemetryService telemetryService,
        ILogger<CSnakesDataValidationOrchestrator>? logger = null)
        : base(jobManager, credentialsManager, telemetryService, logger)
    {
        this.configWriter = configWriter;
        this.inputBuilder = inputBuilder;
        // Resolving on first use means building the orchestrator does not create the Python
        // environment; a missing registration only surfaces from GetRequiredService when a
        // validation actually runs.
        this.pythonEnvironment = new Lazy<IPythonEnvironment>(() =>
            serviceProvider.GetRequiredService<IPythonEnvironment>());
    }

    public override string JobType => "Data Validation";

    protected override void AddJobTags(JobContext<DataValidationStateData> jobContext)
    {
        // The same id goes into the state data, which StartJobAsync reads back, and into the job
        // tags sent with telemetry.
        var traceId = TraceIdGenerator.Create();
        jobContext.State.Data.TraceId = traceId;
        jobContext.JobTags["traceId"] = traceId;
    }

    protected override async Task<DataValidationResult> StartJobAsync(
        DvOptions options,
        JobContext<DataValidationStateData> jobContext)
    {
        var startTime = DateTime.UtcNow;

        var traceId = jobContext.State.Data.TraceId;
        // Fallback for when AddJobTags left no id in state; a new id is stored in both places, so
        // logs, tags and the result agree.
        if (string.IsNullOrEmpty(traceId))
        {
            traceId = TraceIdGenerator.Create();
            jobContext.State.Data.TraceId = traceId;
            jobContext.JobTags["traceId"] = traceId;
        }

        // Log entries written while this scope is open carry trace_id as a structured property.
        using var logScope = Logger.BeginScope(new Dictionary<string, object> { ["trace_id"] = traceId });

        Logger.LogInformation(
            "Data Validation job {JobId} started, trace_id={trace_id}",
            jobContext.JobId, traceId);

        try
        {
            // The output folder is created before anything writes to it; an existing folder is
            // left as is.
            Directory.CreateDirectory(options.OutputPath);

            var configFilePath = await ResolveConfigFilePath(options, jobContext);

            var inputResult = await inputBuilder.BuildInputAsync(configFilePath, options);
            if (!inputResult.Ok)
            {
                throw new DataValidationException(inputResult.Error);
            }

            var cSnakesInput = inputResult.Data;
            // Trace and job ids are set on the input before serialization so that the Python side
            // receives them.
            cSnakesInput.Config.TraceId = traceId;
            cSnakesInput.Config.JobId = jobContext.JobId;
            var inputJson = JsonSerializer.Serialize(cSnakesInput, CSnakesJson.WriteOptions);

            // The generator is consumed by blocking waits, so it runs on a pool thread; the
            // returned handler holds both the final result and any error sentinel captured from
            // the yields.
            var progressHandler = await Task.Run(() => ExecutePythonValidation(inputJson, jobContext, options.StepTimeout));

            return MapToResult(progressHandler.Result, progressHandler.ErrorSentinel, options, startTime, traceId);
        }
        catch (DvOperationCanceledException cancelEx)
        {
            TelemetryService.TrackException(cancelEx, new
            {
                JobId = cancelEx.JobId,
                ElapsedMs = cancelEx.ElapsedMs,
                LastHeartbeatAt = cancelEx.LastHeartbeatAt,
                Reason = cancelEx.Reason.ToString(),
            }, jobContext.JobTags);
            // A user cancellation is rethrown unchanged and writes no error message into state;
            // step and heartbeat timeouts fall through to the handling below.
            if (cancelEx.Reason == DvOperationCanceledException.CancellationReason.Cancelled)
            {
                Logger.LogInformation(
                    "Data Validation job {JobId} cancelled after {ElapsedMs}ms (last heartbeat {LastHeartbeatAt:o}), trace_id={trace_id}.",
                    cancelEx.JobId, cancelEx.ElapsedMs, cancelEx.LastHeartbeatAt, traceId);
                throw;
            }
            Logger.LogWarning(
                "Data Validation job {JobId} aborted ({Reason}) after {ElapsedMs}ms (last heartbeat {LastHeartbeatAt:o}), trace_id={trace_id}; Python worker thread may still be running until it next yields or completes (SNOW-3114770).",
                cancelEx.JobId, cancelEx.Reason, cancelEx.ElapsedMs, cancelEx.LastHeartbeatAt, traceId);
            // The timeout message is stored in state so that GetErrorMessageFromState returns it.
            jobContext.ReportProgress(prevState =>
            {
                var newState = prevState.Clone();
                newState.Data.ErrorMessage = cancelEx.Message;
                return newState;
            });
            // Because this is thrown from inside a catch clause, the DataValidationException
            // handler below does not run for it, and RecordFailure is not called; the message was
            // already stored just above.
            throw new DataValidationException(cancelEx.Message, cancelEx);
        }
        catch (DataValidationException dvEx)
        {
            Logger.LogError(dvEx, "Data Validation job {JobId} failed, trace_id={trace_id}", jobContext.JobId, traceId);
            // When dvEx is a DvStructuredException (from MapToResult or the consumer), its error
            // code and details are stored too.
            RecordFailure(jobContext, dvEx);
            throw;
        }
        catch (PythonInvocationException pyEx)
        {
            // The Python error text is kept but prefixed, and the same text is written to state
            // and to the rethrown exception.
            var userMessage = $"Data Validation failed: {pyEx.Message}";
            Logger.LogError(pyEx, "CSnakes Python invocation failed for Data Validation job {JobId}, trace_id={trace_id}", jobContext.JobId, traceId);
            jobContext.ReportProgress(prevState =>
            {
                var newState = prevState.Clone();
                newState.Data.ErrorMessage = userMessage;
                return newState;
            });
            throw new DataValidationException(userMessage, pyEx);
        }
        catch (Exception ex)
        {
            var userMessage = $"Data Validation failed unexpectedly: {ex.Message}";
            Logger.LogError(ex, "Unexpected error in CSnakes Data Validation job {JobId}, trace_id={trace_id}", jobContext.JobId, traceId);
            jobContext.ReportProgress(prevState =>
            {
                var newState = prevState.Clone();
                newState.Data.ErrorMessage = userMessage;
                return newState;
            });
            throw new DataValidationException(userMessage, ex);
        }
    }

    /// <summary>
    /// Blocks the calling thread until the generator ends, a final result arrives, or Consume
    /// throws on timeout or cancellation.
    /// </summary>
    protected virtual CSnakesProgressHandler ExecutePythonValidation(
        string inputJson,
        JobContext<DataValidationStateData> jobContext,
        TimeSpan stepTimeout)
    {
        // RunValidation returns a generator whose items are JSON strings, each consumed one
        // MoveNext at a time.
        var generator = pythonEnvironment.Value.DvfDotnetApi().RunValidation(inputJson);
        var progressHandler = new CSnakesProgressHandler(jobContext, Logger);

        CSnakesGeneratorConsumer.Consume(
            generator.GetEnumerator(),
            stepTimeout,
            HeartbeatSilenceTimeout,
            jobContext,
            progressHandler,
            Logger);

        generator.Dispose();

        return progressHandler;
    }

    private async Task<string> ResolveConfigFilePath(DvOptions options, JobContext<DataValidationStateData> jobContext)
    {
        // An explicit config path takes precedence; otherwise the writer creates a file from the
        // options.
        if (!string.IsNullOrEmpty(options.ConfigFilePath))
        {
            Logger.LogInformation("Using provided config file: {ConfigFilePath}", options.ConfigFilePath);
            return options.ConfigFilePath;
        }

        var configPath = await configWriter.WriteConfigFile(options);
        // A null path means the write failed; the failure is sent to telemetry, reported on the
        // job, and thrown.
        if (configPath == null)
        {
            Logger.LogError("Could not write config file for Data Validation.");
            TelemetryService.TrackEvent("jobFailed", "Could not write config file for Data Validation.", jobContext.JobTags);
            jobContext.ReportFailure("Could not write config file for Data Validation.");
            throw new DataValidationException("Could not write config file for Data Validation.");
        }
        return configPath;
    }

    /// <summary>
    /// Turns the handler's outcome into a result or an exception. An error sentinel always wins
    /// over a generic message: with no result and no sentinel, the "No result received" error is
    /// thrown. Units falls back to the table count from the options when Python reports zero
    /// tables, e.g. TablesProcessed 0 and TableCount 12 give Units 12. The trace id reported by
    /// Python is preferred over the one passed in.
    /// </summary>
    internal static DataValidationResult MapToResult(CSnakesValidationResult? validationResult, CSnakesErrorSentinel? errorSentinel, DvOptions options, DateTime startTime, string mintedTraceId = "")
    {
        if (validationResult == null)
        {
            if (errorSentinel != null)
            {
                throw new DvStructuredException(errorSentinel);
            }
            throw new DataValidationException("No result received from Python validation. The process may have ended unexpectedly.");
        }

        if (!validationResult.Success)
        {
            if (errorSentinel != null)
            {
                throw new DvStructuredException(errorSentinel);
            }

            // The Python error message is passed through JobMessages.ResolveFailureMessage to get
            // the text that is thrown.
            throw new DataValidationException(JobMessages.ResolveFailureMessage(validationResult.ErrorMessage));
        }

        return new DataValidationResult
        {
            StartTime = startTime,
            EndTime = DateTime.UtcNow,
            Units = validationResult.TablesProcessed > 0 ? validationResult.TablesProcessed : options.TableCount,
            Errors = validationResult.Errors?.Count ?? 0,
            Status = JobStatus.Finished,
            OutputPath = validationResult.OutputPath ?? options.OutputPath,
            TraceId = !string.IsNullOrEmpty(validationResult.TraceId) ? validationResult.TraceId : mintedTraceId
        };
    }

    protected override string? GetErrorMessageFromState(JobContext<DataValidationStateData> jobContext)
    {
        // Messages written by the catch blocks of StartJobAsync take precedence over whatever the
        // base class derives.
        if (!string.IsNullOrEmpty(jobContext.State.Data?.ErrorMessage))
        {
            return jobContext.State.Data.ErrorMessage;
        }
        return base.GetErrorMessageFromState(jobContext);
    }

    /// <summary>
    /// For an exception that is not a DvStructuredException, ErrorCode and ErrorDetails are set to
    /// null. Each detail value is converted to a string with the invariant culture, and null
    /// becomes an empty string, so the state holds only string values.
    /// </summary>
    internal static void RecordFailure(JobContext<DataValidationStateData> jobContext, DataValidationException ex)
    {
        var structured = ex as DvStructuredException;

        jobContext.ReportProgress(prevState =>
        {
            var newState = prevState.Clone();
            newState.Data.ErrorMessage = ex.Message;
            newState.Data.ErrorCode = structured?.ErrorCode;
            newState.Data.ErrorDetails = structured?.Details.ToDictionary(
                detail => detail.Key,
                detail => Convert.ToString(detail.Value, System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty);
            return newState;
        });
    }

    protected override (JobErrorKind kind, Dictionary<string, object?>? details) GetErrorKindFromState(JobContext<DataValidationStateData> jobContext)
    {
        var state = jobContext.State.Data;
        var errorCode = state?.ErrorCode;
        // Without a stored error code, the base class decides the error kind.
        if (state == null || string.IsNullOrEmpty(errorCode))
        {
            return base.GetErrorKindFromState(jobContext);
        }

        var details = new Dictionary<string, object?>();
        foreach (var (key, value) in state.ErrorDetails ?? [])
        {
            details[key] = value;
        }

        // Written after the details are copied, so it replaces any detail entry that also uses the
        // key errorCode.
        details["errorCode"] = errorCode;

        return (DvErrorCodes.ToJobErrorKind(errorCode), details);
    }

    /// <summary>
    /// The job starts with no tables started and the total taken from the options, which is also
    /// sent as the initial telemetry payload.
    /// </summary>
    public override DataValidationStateData CreateInitialState(DvOptions options)
    {
        return new DataValidationStateData
        {
            StartedTables = 0,
            TotalTables = options.TableCount
        };
    }

    protected override object GetTelemetryJobInitialStatePayload(JobContext<DataValidationStateData> jobContext)
    {
        return new { TotalTables = jobContext.State.Data.TotalTables };
    }

    protected override object GetTelemetryJobCompletedStatePayload(DataValidationResult result)
    {
        return new
        {
            result.StartTime,
            result.EndTime,
            result.Units,
            result.Errors,
            result.Status
        };
    }
}
