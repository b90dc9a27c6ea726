/*
 * Runs an SMA code-processing job through an isolation controller and turns the controller's
 * outcome into a job result. ValidateAndGetCodeDescriptor builds the execution parameters from the
 * options, keeps them in a field and asks the controller to validate them; StartJobAsync later
 * executes the controller with those stored parameters. While the controller runs, its progress
 * events are copied into the job context's state, and the handler is detached afterwards. Success
 * needs at least one code processor result, with every one of them succeeding; an exception yields
 * a failure result counting one error. The output path is the "Root" parameter when present,
 * otherwise a timestamped folder under the base output path.
 */
using Microsoft.Extensions.Logging;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.ElectronCGIAdapter;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.SmaConversion.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.SmaConversion;

/// <summary>
/// SMA Conversion Orchestrator class
/// </summary>
public class SmaConversionOrchestrator(
    IJobManager<SmaConversionResult, SmaConversionStateData> jobManager,
    IIsolationController controller,
    ICredentialsManager credentialsManager,
    ITelemetryService telemetryService,
    ILogger<SmaConversionOrchestrator>? logger = null
) : JobOrchestratorBase<SmaConversionOptions, SmaConversionResult, SmaConversionStateData>(
        jobManager,
        credentialsManager,
        telemetryService,
        logger
    ),
        ISmaConversionOrchestrator
{
    /// <summary>
    /// Written by ValidateAndGetCodeDescriptor and read by StartJobAsync, so the instance carries
    /// state between the two calls, and the most recently validated options are the ones executed.
    /// </summary>
    private ProductExecutionParameters? lastProductExecutionParameters;

    /// <inheritdoc />
    public override string JobType => "SMA Conversion";

    /// <inheritdoc />
    protected override object GetTelemetryJobInitialStatePayload(
        JobContext<SmaConversionStateData> jobContext) => new
        {
            startTime = DateTime.UtcNow.ToString("o")
        };

    /// <inheritdoc />
    protected override object GetTelemetryJobCompletedStatePayload(
        SmaConversionResult result) => new
        {
            status = result.Status,
            filesProcessed = result.FilesProcessed,
            errors = result.Errors,
            outputPath = result.OutputPath,
            units = result.Units
        };

    /// <inheritdoc />
    protected override async Task<SmaConversionResult> StartJobAsync(
        SmaConversionOptions options,
        JobContext<SmaConversionStateData> jobContext)
    {
        // Taken first so that success and failure results share one start time, and the fallback
        // folder name is derived from it.
        var startTime = DateTime.UtcNow;

        try
        {
            // An unrecognized value such as "assess" throws here, and the catch below turns it
            // into a failure result instead of letting it escape.
            var executionMode = options.ExecutionMode switch
            {
                "Assessment" => ExecutionMode.Assessment,
                "Conversion" => ExecutionMode.Conversion,
                _ => throw new ArgumentException($"Invalid ExecutionMode: {options.ExecutionMode}", nameof(options))
            };

            // Kept in a variable so that the exact same delegate can be unsubscribed after
            // execution.
            Miberia.Common.Utils.Progress.ProgressChangedEventHandler? progressHandler = null;
            if (controller.ProgressDescriptor != null)
            {
                progressHandler = (_, eventArgs) =>
                    OnProgressChanged(eventArgs.Progress, jobContext);
                controller.ProgressDescriptor.ProgressChanged += progressHandler;
                // Reports the descriptor's current state at once, before any change event has
                // fired.
                OnProgressChanged(controller.ProgressDescriptor, jobContext);
            }

            Miberia.Common.Contracts.Controller.ControllerExecutionResult? result;
            try
            {
                result = controller.Execute(lastProductExecutionParameters!);
            }
            finally
            {
                // Sitting in finally, the unsubscribe also runs when Execute throws, so later
                // events from the descriptor stop reaching this job's context.
                if (progressHandler != null && controller.ProgressDescriptor != null)
                {
                    controller.ProgressDescriptor.ProgressChanged -= progressHandler;
                }
            }

            var endTime = DateTime.UtcNow;
            var executionTimeInMilliseconds = (int)(endTime - startTime).TotalMilliseconds;

            // For example, three processor results that are all Success give Completed, while a
            // null result, an empty list or any single non-success gives Failed.
            var success = result?.CodeProcessorExecutionsResult != null
                           && result.CodeProcessorExecutionsResult.Any()
                           && result.CodeProcessorExecutionsResult.All(r =>
                               r.ExecutionStatus.FinalResult == Miberia.Common.Contracts.CodeProcessor.FinalResult.Success);

            // Units and FilesProcessed both take the controller's file count, and a null result
            // leaves the counts at zero.
            var conversionResult = new SmaConversionResult
            {
                Status = success ? JobStatus.Completed : JobStatus.Failed,
                Units = result?.Files ?? 0,
                FilesProcessed = result?.Files ?? 0,
                Errors = result?.Errors ?? 0,
                OutputPath = GetActualOutputPath(lastProductExecutionParameters!, options.OutputPath, startTime),
                StartTime = startTime,
                EndTime = endTime,
                ExecutionTimeInMilliseconds = executionTimeInMilliseconds
            };

            return conversionResult;
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "SMA Conversion failed");
            jobContext.ReportFailure(ex.Message);

            // When validation never ran, no parameters are stored, so the path is built only from
            // the base output path and the start time.
            var outputPath = lastProductExecutionParameters != null
                ? GetActualOutputPath(lastProductExecutionParameters, options.OutputPath, startTime)
                : ConstructOutputPath(options.OutputPath, startTime);
            return CreateFailureResult(startTime, outputPath, ex.Message);
        }
    }

    /// <summary>
    /// Creates a failure result with error information
    /// </summary>
    private static SmaConversionResult CreateFailureResult(
        DateTime startTime,
        string outputPath,
        string errorMessage)
    {
        // The duration is measured up to this point, so it includes the time spent logging and
        // reporting the failure.
        var endTime = DateTime.UtcNow;
        return new SmaConversionResult
        {
            Status = JobStatus.Failed,
            Units = 0,
            FilesProcessed = 0,
            Errors = 1,
            OutputPath = outputPath,
            ErrorMessage = errorMessage,
            StartTime = startTime,
            EndTime = endTime,
            ExecutionTimeInMilliseconds = (int)(endTime - startTime).TotalMilliseconds
        };
    }

    /// <summary>
    /// Gets the actual output path from execution parameters, or constructs it as fallback
    /// </summary>
    private static string GetActualOutputPath(
        ProductExecutionParameters executionParameters,
        string baseOutputPath,
        DateTime startTime)
    {
        // A non-empty "Root", for example "C:\out\run1", is returned unchanged; a missing or empty
        // value falls back to the constructed path.
        if (executionParameters.AdditionalParameters.TryGetValue("Root", out var root) &&
            !string.IsNullOrEmpty(root))
        {
            return root;
        }

        return ConstructOutputPath(baseOutputPath, startTime);
    }

    /// <summary>
    /// Constructs the full output path including the JobProcess folder structure
    /// </summary>
    private static string ConstructOutputPath(string baseOutputPath, DateTime startTime)
    {
        // The folder name uses local time in year-month-day-hour-minute-second form while
        // StartTime itself stays UTC, so two runs starting within the same second map to the same
        // folder.
        var localStart = startTime.ToLocalTime();
        var folderName = $"sma-code-process-{localStart:yyyy-MM-dd-HH-mm-ss}";
        return Path.Combine(baseOutputPath, "results", "sma-code-processes", folderName);
    }

    /// <summary>
    /// Handles progress changes from the controller and reports them to the job context.
    /// Defensively clones the state to avoid race conditions when progress events fire concurrently.
    /// </summary>
    private static void OnProgressChanged(
        Miberia.Common.Utils.Progress.IProgressDescriptor progressDescriptor,
        JobContext<SmaConversionStateData> jobContext)
    {
        // The update function returns a copy of the previous state with the new values set, rather
        // than changing the previous state in place.
        jobContext.ReportProgress(previousState =>
        {
            var newState = previousState.Clone();
            newState.Data.Descriptor = progressDescriptor;
            newState.Percentage = progressDescriptor.Percentage;
            newState.Message = progressDescriptor.CurrentAction;
            return newState;
        });
    }

    /// <inheritdoc />
    public override SmaConversionStateData CreateInitialState(SmaConversionOptions options)
    {
        // Descriptor stays null until the first progress report fills it.
        return new SmaConversionStateData();
    }

    /// <inheritdoc />
    public StatusDto ValidateAndGetCodeDescriptor(SmaConversionOptions options)
    {
        var executionMode = options.ExecutionMode switch
        {
            "Assessment" => ExecutionMode.Assessment,
            "Conversion" => ExecutionMode.Conversion,
            _ => throw new ArgumentException($"Invalid ExecutionMode: {options.ExecutionMode}", nameof(options))
        };

        // A null AdditionalParameters becomes an empty dictionary, so the "Root" lookup in
        // GetActualOutputPath always has a dictionary to search.
        var productExecutionParameters = new ProductExecutionParameters(
            inputPath: options.InputPath,
            outputPath: options.OutputPath,
            executionMode: executionMode,
            additionalParameters: options.AdditionalParameters ?? []
        );

        lastProductExecutionParameters = productExecutionParameters;

        // Only the status from the controller's answer is passed back to the caller.
        var result = controller.ValidateAndGetCodeDescriptor(productExecutionParameters, null);
        return new StatusDto(result.status);
    }
}
