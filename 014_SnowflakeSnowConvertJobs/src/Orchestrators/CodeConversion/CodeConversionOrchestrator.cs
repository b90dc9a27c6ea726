/*
 * Runs a code conversion job through an isolation controller and turns its outcome into a result,
 * an error message or telemetry. ValidateAndGetCodeDescriptor stores the parameters in
 * lastProductExecutionParameters, and StartJobAsync later executes with them; before any
 * validation call, null is passed. During execution, controller progress events are copied into
 * the job state. A run succeeds only when every processor result reports Success. Otherwise an
 * InvalidOperationException carries a message built from the first non-successful processor.
 * Completion telemetry adds repointing counters and "requested" flags that are read from the same
 * stored parameters.
 */
using Miberia.Common.ElectronCGIAdapter;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Utils.Progress;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeConversion.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeConversion;

public class CodeConversionOrchestrator : JobOrchestratorBase<CodeConversionOptions, ControllerExecutionResult,
  CodeConversionStateData>, ICodeConversionOrchestrator
{
  /// <summary>
  /// Used for validation, for execution and as the source of progress events; its
  /// ProgressDescriptor may be null, in which case no progress is forwarded.
  /// </summary>
  private readonly IIsolationController controller;
  /// <summary>
  /// Written only by ValidateAndGetCodeDescriptor and read by StartJobAsync and
  /// IsRepointingRequested; each validation call replaces what the previous one stored.
  /// </summary>
  private ProductExecutionParameters? lastProductExecutionParameters;

  public override string JobType => "Code Conversion";

  public CodeConversionOrchestrator(
    IJobManager<ControllerExecutionResult, CodeConversionStateData> jobManager,
    IIsolationController controller,
    ICredentialsManager credentialsManager,
    ITelemetryService telemetryService,
    ILogger<CodeConversionOrchestrator>? logger = null)
    : base(jobManager, credentialsManager, telemetryService, logger)
  {
    this.controller = controller;
  }

  /// <summary>
  /// The "o" format gives an ISO 8601 round-trip timestamp, taken when the payload is built.
  /// </summary>
  protected override object GetTelemetryJobInitialStatePayload(
    JobContext<CodeConversionStateData> jobContext) =>
    new { StartedAtUtc = DateTime.UtcNow.ToString("o") };

  /// <summary>
  /// Engine details come from the first processor whose worker name matches the literal exactly
  /// (ordinal, case-sensitive); a null result list or no match leaves them null. When a parser
  /// yields no Data, the Empty summary is used, so the counters still appear in the payload.
  /// </summary>
  protected override object GetTelemetryJobCompletedStatePayload(ControllerExecutionResult result)
  {
    // Repointing counters reported by the conversion engine worker in its custom result details.
    Dictionary<string, string>? engineDetails = (result.CodeProcessorExecutionsResult
      ?.FirstOrDefault(p => string.Equals(p.CodeProcessorWorkerName, "SnowConvert", StringComparison.Ordinal)))
      ?.CustomResultDetails;

    EnginePowerBiSummary powerBi = EnginePowerBiResultsParser.Parse(engineDetails).Data
                                   ?? EnginePowerBiSummary.Empty;
    EngineSeldavexRepointingSummary seldavex = EngineSeldavexRepointingResultsParser.Parse(engineDetails).Data
                                             ?? EngineSeldavexRepointingSummary.Empty;

    // Whether a repointing direction was actually requested.
    bool powerBiRequested = IsRepointingRequested("InputRepointing");
    // The flags come from the stored execution parameters, not from the result. A direction can
    // therefore be reported as requested while its counters are those of the Empty summary.
    bool seldavexRequested = IsRepointingRequested("SeldavexRepointing");

    return new
    {
      result.Files,
      result.Units,
      result.Errors,
      result.Bytes,
      result.ExecutionTime,
      PowerBiRepointingRequested = powerBiRequested,
      PowerBiRepointingProcessedFiles = powerBi.RepointingProcessedFiles,
      PowerBiRepointingSuccessfullyRepointedFiles = powerBi.SuccessfullyRepointedFiles,
      SeldavexRepointingRequested = seldavexRequested,
      SeldavexRepointingProcessedFiles = seldavex.RepointingProcessedFiles,
      SeldavexRepointingSuccessfullyRepointedFiles = seldavex.SuccessfullyRepointedFiles
    };
  }

  /// <summary>
  /// Returns true only when stored parameters exist, contain the key and hold a non-blank value;
  /// for example, a value of "  " or a missing dictionary both give false.
  /// </summary>
  private bool IsRepointingRequested(string engineParameterName)
  {
    Dictionary<string, string>? parameters = lastProductExecutionParameters?.AdditionalParameters;
    return parameters != null && parameters.TryGetValue(engineParameterName, out string? value)
                              && !string.IsNullOrWhiteSpace(value);
  }

  protected override Task<ControllerExecutionResult> StartJobAsync(
    CodeConversionOptions options,
    JobContext<CodeConversionStateData> jobContext)
  {
    ProgressChangedEventHandler? progressChangedEventHandler = null;
    if (controller.ProgressDescriptor != null)
    {
      // Each controller progress event overwrites the job state with the descriptor it carries.
      progressChangedEventHandler = (_, eventArgs) =>
      {
        OnProgressChanged(jobContext, eventArgs.Progress);
      };
      controller.ProgressDescriptor.ProgressChanged += progressChangedEventHandler;
      // Pushes the current descriptor once right away, so the job state has a percentage and
      // message before the first event fires.
      OnProgressChanged(jobContext, controller.ProgressDescriptor);
    }

    try
    {
      // Executes with the parameters saved by the last validation call, which were forced to
      // ExecutionMode.Unset there.
      ControllerExecutionResult executionResult = controller.Execute(lastProductExecutionParameters);
      // The Any check matters because All is true for an empty sequence; without it, an empty
      // result list would count as success.
      if (executionResult.CodeProcessorExecutionsResult != null &&
          executionResult.CodeProcessorExecutionsResult.Any() &&
          executionResult.CodeProcessorExecutionsResult.All(r =>
            r.ExecutionStatus.FinalResult == FinalResult.Success))
      {
        return Task.FromResult(executionResult);
      }

      // The finally block below still runs on this path, so the progress handler is detached on
      // both success and failure.
      throw new InvalidOperationException(GetErrorMessageFromExecutionResult(executionResult));
    }
    finally
    {
      // Detaching stops later controller progress from updating this finished job's context; the
      // descriptor is null-checked again because it is read from the controller anew.
      if (progressChangedEventHandler != null && controller.ProgressDescriptor != null)
      {
        controller.ProgressDescriptor.ProgressChanged -= progressChangedEventHandler;
      }
    }
  }

  /// <summary>
  /// The message is chosen in priority order: the exception report's message, then a non-blank
  /// RegistryValidationError detail returned as-is, then a fixed text for the final result.
  /// Diagnostics are appended to every case except the registry one.
  /// </summary>
  private static string GetErrorMessageFromExecutionResult(ControllerExecutionResult result)
  {
    CodeProcessorExecutionResult? failedProcessor = result.CodeProcessorExecutionsResult
      ?.FirstOrDefault(p => p.ExecutionStatus?.FinalResult != FinalResult.Success);

    // A null failedProcessor means either no results were returned or none of them was
    // non-successful; each case gets its own fixed text.
    if (failedProcessor == null)
    {
      if (result.CodeProcessorExecutionsResult != null && result.CodeProcessorExecutionsResult.Any())
      {
        return "Code conversion failed. Check the output folder for partial results and logs for details.";
      }

      return "Code conversion failed: no processor results were returned.";
    }

    string? exceptionPayload = null;
    bool useRawMessage = false;

    Exception? exceptionReport = failedProcessor.ExecutionStatus?.exceptionReport;
    if (!string.IsNullOrWhiteSpace(exceptionReport?.Message))
    {
      exceptionPayload = exceptionReport.Message;
    }

    // The registry error is only considered when the exception message is blank, so an exception
    // message always takes precedence over it.
    if (string.IsNullOrWhiteSpace(exceptionPayload) &&
        failedProcessor.CustomResultDetails != null &&
        failedProcessor.CustomResultDetails.TryGetValue("RegistryValidationError", out string? registryError) &&
        !string.IsNullOrWhiteSpace(registryError))
    {
      exceptionPayload = registryError;
      useRawMessage = true;
    }

    string generalMessage;
    if (string.IsNullOrWhiteSpace(exceptionPayload))
    {
      // A null ExecutionStatus yields a null FinalResult and falls to the generic message.
      generalMessage = failedProcessor.ExecutionStatus?.FinalResult switch
      {
        FinalResult.Crashed =>
          "Code conversion crashed unexpectedly. Check the logs for details.",
        FinalResult.Cancelled => "Code conversion was cancelled.",
        FinalResult.Terminated =>
          "Code conversion process terminated unexpectedly. The conversion engine may have crashed or run out of memory.",
        _ => "Code conversion failed. Check the output folder for partial results and logs for details."
      };
    }
    else
    {
      generalMessage = exceptionPayload;
    }

    if (useRawMessage)
    {
      return generalMessage;
    }

    // Diagnostics go on a new line after the general message, for example "Code conversion was
    // cancelled." followed by "Code processor diagnostics: worker=W | finalResult=Cancelled".
    string diagnosticsMessage = BuildFailureDiagnostics(failedProcessor);
    return string.IsNullOrWhiteSpace(diagnosticsMessage)
      ? generalMessage
      : generalMessage + Environment.NewLine + diagnosticsMessage;
  }

  /// <summary>
  /// Builds a single " | "-joined line of key=value pairs: the worker name and final result, then
  /// reflected exception-report fields, then selected custom details. Every value passes through
  /// TryTruncate.
  /// </summary>
  private static string BuildFailureDiagnostics(CodeProcessorExecutionResult? failedProcessor)
  {
    if (failedProcessor == null)
    {
      return string.Empty;
    }

    List<string> diagnostics = new()
    {
      $"worker={failedProcessor.CodeProcessorWorkerName}",
      $"finalResult={failedProcessor.ExecutionStatus?.FinalResult}"
    };

    // The report is held as an object and read by reflection, so properties the runtime type lacks
    // are simply skipped.
    object? exceptionReport = failedProcessor.ExecutionStatus?.exceptionReport;
    if (exceptionReport is not null)
    {
      AppendIfNotEmpty(diagnostics, "exceptionType", TryGetExceptionReportProperty(exceptionReport, "Type"));
      AppendIfNotEmpty(diagnostics, "stackTrace", TryGetExceptionReportProperty(exceptionReport, "StackTrace"));
      AppendIfNotEmpty(diagnostics, "innerMessage", TryGetExceptionReportProperty(exceptionReport, "InnerMessage"));
      AppendIfNotEmpty(diagnostics, "exceptionReport", TryTruncate(exceptionReport.ToString()));
    }

    if (failedProcessor.CustomResultDetails != null)
    {
      // Keeps at most 8 non-blank details whose key contains error, exception, stack, arrange or
      // message (case-insensitive), in dictionary enumeration order. RegistryValidationError is
      // excluded.
      foreach (var detail in failedProcessor.CustomResultDetails
                 .Where(kv => !string.IsNullOrWhiteSpace(kv.Value))
                 .Where(kv => !string.Equals(kv.Key, "RegistryValidationError", StringComparison.Ordinal))
                 .Where(kv => kv.Key.Contains("error", StringComparison.OrdinalIgnoreCase)
                              || kv.Key.Contains("exception", StringComparison.OrdinalIgnoreCase)
                              || kv.Key.Contains("stack", StringComparison.OrdinalIgnoreCase)
                              || kv.Key.Contains("arrange", StringComparison.OrdinalIgnoreCase)
                              || kv.Key.Contains("message", StringComparison.OrdinalIgnoreCase))
                 .Take(8))
      {
        AppendIfNotEmpty(diagnostics, $"detail[{detail.Key}]", detail.Value);
      }
    }

    if (diagnostics.Count == 0)
    {
      return string.Empty;
    }

    var message = new System.Text.StringBuilder("Code processor diagnostics: ");
    message.Append(string.Join(" | ", diagnostics));
    return message.ToString();
  }

  /// <summary>
  /// Blank or whitespace values add nothing, so a missing property leaves no empty "key=" entry.
  /// </summary>
  private static void AppendIfNotEmpty(List<string> diagnostics, string key, string? value)
  {
    if (!string.IsNullOrWhiteSpace(value))
    {
      diagnostics.Add($"{key}={TryTruncate(value)}");
    }
  }

  /// <summary>
  /// Looks up a public instance property by name; any exception from the lookup or the getter
  /// returns null, the same as a missing property.
  /// </summary>
  private static string? TryGetExceptionReportProperty(object exceptionReport, string propertyName)
  {
    try
    {
      var propertyInfo = exceptionReport.GetType().GetProperty(propertyName);
      return propertyInfo?.GetValue(exceptionReport)?.ToString();
    }
    catch
    {
      return null;
    }
  }

  /// <summary>
  /// Each Environment.NewLine becomes a literal \n so the message stays on one line, and truncation
  /// happens after that replacement. For example, a 1500-character result keeps its first 1200
  /// characters plus "...(truncated)".
  /// </summary>
  private static string TryTruncate(string? value, int maxLength = 1200)
  {
    if (string.IsNullOrEmpty(value))
    {
      return string.Empty;
    }

    string sanitized = value.Replace(Environment.NewLine, "\\n");
    return sanitized.Length <= maxLength
      ? sanitized
      : sanitized[..maxLength] + "...(truncated)";
  }

  /// <summary>
  /// Progress is reported as a function of the previous state, so the descriptor's percentage and
  /// current action replace those of a clone instead of changing the previous state.
  /// </summary>
  private static void OnProgressChanged(
    JobContext<CodeConversionStateData> jobContext,
    IProgressDescriptor progressDescriptor)
  {
    jobContext.ReportProgress(previousState =>
    {
      JobState<CodeConversionStateData> nextState = previousState.Clone();
      nextState.Data.Descriptor = progressDescriptor;
      nextState.Percentage = progressDescriptor.Percentage;
      nextState.Message = progressDescriptor.CurrentAction;
      return nextState;
    });
  }

  /// <summary>
  /// Immediately validates the execution parameters and retrieves the entry code descriptor if the input path is valid.
  /// </summary>
  public StatusDto ValidateAndGetCodeDescriptor(ProductExecutionParameters executionParameters)
  {
    // Rebuilt with ExecutionMode.Unset regardless of the caller's mode; other fields are
    // copied across.
    executionParameters = new ProductExecutionParameters(
      inputPath: executionParameters.InputPath,
      outputPath: executionParameters.OutputPath,
      executionMode: Miberia.Common.Contracts.CodeProcessor.ExecutionMode.Unset,
      additionalParameters: executionParameters.AdditionalParameters,
      reportsPath: executionParameters.ReportsPath,
      logsPath: executionParameters.LogsPath);
    // Stored before the controller validates, so the parameters are saved whatever status the
    // validation returns.
    lastProductExecutionParameters = executionParameters;
    // Only the status part of the controller's result is returned; the second argument is passed
    // as null.
    return new StatusDto(controller.ValidateAndGetCodeDescriptor(executionParameters, null).status);
  }

  public override CodeConversionStateData CreateInitialState(CodeConversionOptions options)
  {
    // Starts with no descriptor; one is set the first time progress is reported.
    return new CodeConversionStateData();
  }
}
