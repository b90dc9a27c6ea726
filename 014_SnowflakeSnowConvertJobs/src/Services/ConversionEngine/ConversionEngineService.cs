/*
 * Wraps the isolation controller so callers get Result values with CVT error codes instead of
 * exceptions. It activates and resets a code processor, checks submitted paths, observes engine
 * progress and runs the engine. Activation first checks the host glibc version from an injected
 * probe. Path checks run in a fixed order: the optional allowed paths, then the validator's status
 * for input and output, then a check that some input file has a supported or ETL extension.
 * Execution runs on the thread pool: the controller validates the parameters, then executes. The
 * outcome counts as success only when every processor reports Success and none reports an
 * ArrangeError. Failure text is chosen from the exception report, custom detail keys or the final
 * result, with truncated diagnostics appended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Controller.Model;
using Miberia.Common.Utils.Progress;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>
/// High‑level service for orchestrating and working with the SnowConvert conversion engine.
///
/// Responsibilities:
/// - Activates, configures, and resets underlying code processors
/// - Exposes processor capabilities such as supported file extensions
/// - Validates execution parameters before running conversions
/// - Executes conversion workflows and handles step, processor, and file level logging
///
/// All interactions with the underlying conversion API (<c>IIsolationController</c> and related types) should
/// be centralized here.
/// </summary>
public class ConversionEngineService : IConversionEngineService
{
    /// <summary>
    /// Only these two statuses get their own codes. MapSubmitValidationErrorCode turns every other
    /// status into CVT0007.
    /// </summary>
    private static readonly Dictionary<FileSystemValidationStatus, string> SubmitValidationErrorCodeMap = new()
    {
        [FileSystemValidationStatus.EMPTY_DIRECTORY] = "CVT0018",
        [FileSystemValidationStatus.INVALID_EXTENSION] = "CVT0019"
    };

    /// <summary>
    /// Shared by every method here. ValidateAndExecute also sets its upload-permission flag to
    /// false before each run.
    /// </summary>
    private readonly IIsolationController _controller;
    private readonly ILogger<ConversionEngineService> _logger;
    private readonly IEtlFileClassifier _etlClassifier;
    /// <summary>
    /// Returns the host glibc version string, which GlibcRequirement.Check judges. The public
    /// constructor supplies GlibcRequirement.DetectVersion.
    /// </summary>
    private readonly System.Func<string> _detectGlibcVersion;

    public ConversionEngineService(
        IIsolationController controller,
        ILogger<ConversionEngineService> logger,
        IEtlFileClassifier etlClassifier)
        : this(controller, logger, etlClassifier, GlibcRequirement.DetectVersion)
    {
    }

    // DI resolves the three-parameter public constructor; this overload lets tests supply the host glibc probe.
    internal ConversionEngineService(
        IIsolationController controller,
        ILogger<ConversionEngineService> logger,
        IEtlFileClassifier etlClassifier,
        System.Func<string> detectGlibcVersion)
    {
        // Arguments are stored without null checks, so a null one fails only when first used.
        _controller = controller;
        _logger = logger;
        _etlClassifier = etlClassifier;
        _detectGlibcVersion = detectGlibcVersion;
    }

    /// <inheritdoc />
    public Result ActivateCodeProcessor(
        SourceDialect dialect,
        ExecutionMode mode = ExecutionMode.Conversion)
    {
        // Native components need host glibc; refuse early so the user gets clear feedback
        // instead of a native error.
        var glibcCheck = GlibcRequirement.Check(_detectGlibcVersion());
        // The failed check Result is returned unchanged, so the caller sees whatever code and
        // message GlibcRequirement.Check produced.
        if (!glibcCheck.Ok)
        {
            _logger.LogError("Host glibc is below the supported floor: {Error}", glibcCheck.Error?.Message);
            return glibcCheck;
        }

        try
        {
            _logger.LogDebug("Activating code processor: {SourceDialect} in {ExecutionMode}", dialect, mode);
            // The controller receives the enum member name as the processor name. Demo mode is
            // always off.
            _controller.ChangeActiveCodeProcessor(dialect.ToString(), executionMode: mode, isDemoMode: false);
            _logger.LogDebug("Code processor activated for {SourceDialect} in {ExecutionMode}", dialect, mode);
            return Result.Success();
        }
        catch (CodeProcessorException ex)
        {
            _logger.LogError(ex, "Failed to activate code processor for {SourceDialect} in {ExecutionMode}", dialect, mode);
            // Only a CodeProcessorException passes its message through. Both catch blocks use
            // CVT0006 with the same two parameters.
            return Result.Failure("CVT0006", ex.Message,
                ("sourceLanguage", dialect.ToString()),
                ("executionMode", mode.ToString()));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to activate code processor for {SourceDialect} in {ExecutionMode}", dialect, mode);
            // Any other exception is logged, but its message is not returned; only the dialect and
            // mode parameters travel with CVT0006.
            return Result.Failure("CVT0006",
                ("sourceLanguage", dialect.ToString()),
                ("executionMode", mode.ToString()));
        }
    }

    /// <inheritdoc />
    public ProductExecutionParameters CreateExecutionParameters(
        string inputPath,
        string outputPath,
        Dictionary<string, string> additionalParameters,
        ExecutionMode mode = ExecutionMode.Conversion,
        string? reportsPath = null,
        string? logsPath = null)
    {
        // Plain construction with no checks. The paths are only validated later, inside
        // ValidateAndGetCodeDescriptor during execution.
        return new ProductExecutionParameters(inputPath, outputPath, mode, additionalParameters, reportsPath, logsPath);
    }

    /// <inheritdoc />
    public Result<IEnumerable<string>> GetSupportedExtensions()
    {
        try
        {
            var extensions = _controller.GetSupportedExtensions();
            // An empty set is a distinct failure, CVT0005, separate from CVT0017 for an exception.
            // ValidateInputHasSupportedExtensionsIfApplicable treats both as a reason to skip its
            // check.
            if (!extensions.Any())
                return Result<IEnumerable<string>>.Failure("CVT0005");

            return Result<IEnumerable<string>>.Success(extensions);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to get supported extensions");
            return Result<IEnumerable<string>>.Failure("CVT0017", ("error", ex.Message));
        }
    }

    /// <inheritdoc />
    public Result ValidateSubmitPathsForConversion(string inputPath, string? outputPath, string[] allowedPathsWithEmptySqlSourceFiles)
    {
        try
        {
            // When no allowed paths are given, warnings starts as a failure, and that failure is
            // never returned directly. After this block, warnings.Ok is therefore true only when
            // allowed paths were supplied and passed the validator.
            var warnings = allowedPathsWithEmptySqlSourceFiles.Any()
                ? Result.Success()
                : Result.Failure("CVT0006");
            if (allowedPathsWithEmptySqlSourceFiles.Any())
            {
                // This overload returns a Result, so any failure for the allowed paths is returned
                // as-is, before the input and output paths are looked at.
                warnings = _controller.FileSystemValidator
                    .ValidatePathsOnSubmit(allowedPathsWithEmptySqlSourceFiles);
                if (!warnings.Ok)
                    return warnings;
            }

            // This overload returns a status enum rather than a Result, so the status is mapped to
            // a code and message below.
            var status = _controller.FileSystemValidator.ValidatePathsOnSubmit(inputPath, outputPath);
            if (status != FileSystemValidationStatus.OK)
            {
                // An empty input directory is tolerated only when allowed paths passed validation.
                // With no allowed paths it becomes CVT0018. This early success also skips the
                // extension check.
                if (status == FileSystemValidationStatus.EMPTY_DIRECTORY && warnings.Ok)
                    return Result.Success();

                var message = FormatFileSystemValidationStatus(status);
                // For example, INVALID_EXTENSION gives CVT0019 and DOES_NOT_EXIST gives CVT0007,
                // each with the text from FormatFileSystemValidationStatus.
                return Result.Failure(MapSubmitValidationErrorCode(status), ("error", message));
            }

            // Submit-time path validation (Miberia) does not require supported extensions; ETL-only sources
            // (e.g. TWBX) need no SQL inputs. Enforce extensions only when we can fetch the supported set.
            return ValidateInputHasSupportedExtensionsIfApplicable(inputPath);
        }
        catch (Exception ex)
        {
            // Exceptions from the validator or from walking the input directory all end up here as
            // CVT0007.
            _logger.LogError(ex, "Submit path validation failed for conversion");
            return Result.Failure("CVT0007", ("error", ex.Message));
        }
    }

    private Result ValidateInputHasSupportedExtensionsIfApplicable(string inputPath)
    {
        // If the supported extensions cannot be fetched (empty or throwing), the check is skipped
        // and validation passes. It is never failed.
        var supported = GetSupportedExtensions();
        if (!supported.Ok)
        {
            _logger.LogWarning("Skipping supported-extension presence check after successful path validation: {Code}",
                supported.Error?.Code);
            return Result.Success();
        }

        // The lookup ignores case, so ".SQL" matches ".sql". A ".*" entry succeeds without
        // enumerating any files.
        var extSet = supported.Data?.ToHashSet(System.StringComparer.OrdinalIgnoreCase)
                     ?? new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
        // Wildcard: host may enable all file types (e.g. combined SQL + asset scan).
        if (extSet.Contains(".*") ||
            ConversionEngineSourcePaths.EnumerateFilesUnderInputPath(inputPath, true)
                .Any(f => ConversionEngineSourcePaths.MatchesExtensionFilter(f, extSet, true)))
        {
            return Result.Success();
        }

        // ETL-only exports (e.g. TWBX) use non-standard extensions not exposed by GetSupportedExtensions;
        // ETL sources are a valid input set on their own.
        if (ConversionEngineSourcePaths.EnumerateFilesUnderInputPath(inputPath, true).Any(_etlClassifier.IsEtlExtension))
        {
            // The input path is enumerated a second time, now testing each file with the ETL
            // classifier. A single ETL file is enough to pass.
            _logger.LogInformation(
                "ETL sources detected under {InputPath}; allowing conversion without SQL inputs.",
                inputPath);
            return Result.Success();
        }

        // Shares CVT0019 with the validator's INVALID_EXTENSION status, so callers cannot tell the
        // two cases apart by code.
        return Result.Failure("CVT0019",
            ("error", "The source path does not contain any files with extensions supported by the active code processor."));
    }

    private static string FormatFileSystemValidationStatus(FileSystemValidationStatus status)
    {
        // Any status not listed falls back to a generic text containing the enum name, e.g. "Path
        // validation failed (SOME_STATUS).".
        return status switch
        {
            FileSystemValidationStatus.EMPTY_DIRECTORY => "The source directory is empty or contains no valid input files.",
            FileSystemValidationStatus.INVALID_EXTENSION => "The source path does not contain files with valid extensions for conversion.",
            FileSystemValidationStatus.DOES_NOT_EXIST => "The source or output path does not exist.",
            FileSystemValidationStatus.PATH_TOO_LONG => "The source or output path exceeds the maximum allowed length.",
            FileSystemValidationStatus.HAS_INVALID_CHARACTERS => "The source or output path contains invalid characters.",
            FileSystemValidationStatus.NO_READ_PERMISSION => "The process does not have read permission to the source path.",
            FileSystemValidationStatus.NO_WRITE_PERMISSION => "The process does not have write permission to the output path.",
            FileSystemValidationStatus.DIRECTORY_IS_NOT_EMPTY => "The output directory must be empty but contains existing files.",
            FileSystemValidationStatus.INCORRECT_SYNTAX => "The source or output path has incorrect syntax.",
            FileSystemValidationStatus.NETWORK_PATH => "Network paths are not supported for this operation.",
            FileSystemValidationStatus.EQUIVALENT_PATHS => "The input and output paths cannot be the same.",
            FileSystemValidationStatus.PATH_IS_NOT_DIRECTORY => "The source path must be a directory (or a single file).",
            _ => $"Path validation failed ({status})."
        };
    }

    private static string MapSubmitValidationErrorCode(FileSystemValidationStatus status)
    {
        // Returns CVT0007 for any status without an entry, including OK.
        return SubmitValidationErrorCodeMap.GetValueOrDefault(status, "CVT0007");
    }

    /// <inheritdoc />
    public Result ResetCodeProcessor(ExecutionMode mode = ExecutionMode.Conversion)
    {
        try
        {
            _logger.LogDebug("Resetting code processor state for {ExecutionMode}", mode);
            // Reset failures reuse CVT0006, the activation failure code, and carry only the
            // execution mode.
            _controller.ResetActiveCodeProcessor(executionMode: mode, isDemoMode: false);
            _logger.LogDebug("Code processor state reset for {ExecutionMode}", mode);
            return Result.Success();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to reset code processor for {ExecutionMode}", mode);
            return Result.Failure("CVT0006",
                ("executionMode", mode.ToString()));
        }
    }

    /// <inheritdoc />
    public Task<Result<ControllerExecutionResult>> ValidateAndExecuteAsync(ProductExecutionParameters parameters)
    {
        // Offload CPU-bound engine execution to thread pool to avoid blocking cancellation handling
        return Task.Run(() => ValidateAndExecute(parameters));
    }

    /// <summary>
    /// Owns one handler attached to a progress descriptor and detaches it at most once. IsActive
    /// lets the handler ignore reports that arrive after disposal.
    /// </summary>
    private sealed class ProgressSubscription : System.IDisposable
    {
        private IProgressDescriptor descriptor;
        private ILogger logger;
        /// <summary>
        /// 0 while active, 1 once disposed. It is read with Volatile and set with Interlocked so
        /// every thread sees the change.
        /// </summary>
        private int disposed;

        public ProgressSubscription(IProgressDescriptor descriptor, ILogger logger)
        {
            this.descriptor = descriptor;
            this.logger = logger;
        }

        public ProgressChangedEventHandler? Handler { get; set; }

        public bool IsActive => System.Threading.Volatile.Read(ref disposed) == 0;

        public void Dispose()
        {
            // Exchange sets the flag to 1 and returns the old value, so only the first Dispose
            // call goes on. If Handler is null the flag is still set, but nothing is detached.
            if (System.Threading.Interlocked.Exchange(ref disposed, 1) != 0 || Handler is null)
            {
                return;
            }

            try
            {
                // A failure while detaching is logged at debug level and swallowed, so Dispose
                // never throws.
                descriptor.ProgressChanged -= Handler;
            }
            catch (System.Exception exception)
            {
                logger.LogDebug(exception, "Could not stop observing engine progress");
            }
        }
    }

    private sealed class NoProgressSubscription : System.IDisposable
    {
        /// <summary>
        /// Holds no state, so one shared instance is returned whenever progress cannot be observed.
        /// </summary>
        public static readonly NoProgressSubscription Instance = new NoProgressSubscription();

        public void Dispose()
        {
            // Nothing to detach: engine progress could not be observed.
        }
    }

    /// <inheritdoc />
    public System.IDisposable ObserveProgress(System.IProgress<EngineProgressUpdate> progress)
    {
        IProgressDescriptor? descriptor;
        ProgressChangedEventHandler handler;
        try
        {
            // Reading the descriptor can throw. That case, like a null descriptor, yields the
            // no-op subscription instead of an error.
            descriptor = _controller.ProgressDescriptor;
        }
        catch (System.Exception exception)
        {
            // Progress is a best-effort indication of activity; an engine that cannot provide it still executes.
            _logger.LogDebug(exception, "Engine progress is unavailable; continuing without it");
            return NoProgressSubscription.Instance;
        }

        if (descriptor is null)
        {
            return NoProgressSubscription.Instance;
        }

        // The subscription owns this handler and removes it exactly once from either disposal or completion.
        var subscription = new ProgressSubscription(descriptor, _logger);
        // Created after the subscription so the lambda can close over it and check IsActive before
        // each report.
        handler = (_, args) =>
        {
            // A report captured before detachment can still arrive on the engine thread.
            if (!subscription.IsActive)
            {
                return;
            }

            try
            {
                // Passes the percentage and current action on. A failure while reading the event
                // args or inside progress.Report is logged and dropped.
                progress.Report(new EngineProgressUpdate(args.Progress.Percentage, args.Progress.CurrentAction));
            }
            catch (System.Exception exception)
            {
                // A defective progress notification is telemetry; execution remains authoritative.
                _logger.LogDebug(exception, "Ignoring an engine progress update that could not be read");
            }
        };
        // Set before attaching, because Dispose can detach only the handler it holds in Handler.
        subscription.Handler = handler;

        try
        {
            // If attaching throws, the half-built subscription is discarded. The caller gets the
            // no-op instance, and nothing is left attached.
            descriptor.ProgressChanged += handler;
        }
        catch (System.Exception exception)
        {
            _logger.LogDebug(exception, "Engine progress is unavailable; continuing without it");
            return NoProgressSubscription.Instance;
        }

        return subscription;
    }

    private Result<ControllerExecutionResult> ValidateAndExecute(ProductExecutionParameters parameters)
    {
        try
        {
            // Prevent the engine from uploading full assessment data during execution.
            _controller.HasPermissionToUploadAssessmentData = false;

            _logger.LogDebug("Validating execution parameters", Array.Empty<object>());
            // Validation errors share CVT0007 with submit path failures. A null error message
            // becomes "Validation failed".
            var validation = _controller.ValidateAndGetCodeDescriptor(parameters);
            if (validation.status.Error is not null)
            {
                var errorMessage = validation.status.Error.Message ?? "Validation failed";
                _logger.LogError("Validation of execution parameters failed: {ErrorMessage}", errorMessage);
                return Result<ControllerExecutionResult>.Failure("CVT0007",
                    ("error", errorMessage));
            }

            _logger.LogDebug("Executing conversion engine", Array.Empty<object>());
            // A blocking call; ValidateAndExecuteAsync moves it onto the thread pool.
            var result = _controller.Execute(parameters);

            // Execution is considered failed if no processors were executed, or if any processor
            // did not report success.
            if (result.CodeProcessorExecutionsResult is null ||
                !result.CodeProcessorExecutionsResult.Any() ||
                !result.CodeProcessorExecutionsResult.All(r => r.ExecutionStatus.FinalResult == FinalResult.Success))
            {
                // Reached for a null or empty result list, or when any processor is not Success.
                // For example, one processor ending in Error gives CVT0008 with the text built
                // below.
                var errorMessage = GetErrorMessageFromExecutionResult(result);
                _logger.LogError("Engine execution failed: {ErrorMessage}", errorMessage);
                return Result<ControllerExecutionResult>.Failure("CVT0008",
                    ("error", errorMessage));
            }

            // An ETL folder the engine could not arrange (no recognized sources) fails the run though the engine succeeded.
            var arrangeError = result.CodeProcessorExecutionsResult.Select(r => r.CustomResultDetails?.GetValueOrDefault("ArrangeError")).FirstOrDefault(e => !string.IsNullOrWhiteSpace(e));
            // Every processor succeeded at this point. The first non-blank ArrangeError, in result
            // order, still turns the run into CVT0008.
            if (arrangeError is not null)
            {
                _logger.LogError("Engine execution failed: {ErrorMessage}", arrangeError);
                return Result<ControllerExecutionResult>.Failure("CVT0008", ("error", arrangeError));
            }

            _logger.LogDebug("Engine execution completed successfully", Array.Empty<object>());
            return Result<ControllerExecutionResult>.Success(result);
        }
        catch (NullReferenceException ex)
        {
            // A NullReferenceException here usually points to internal engine state (session data
            // directory writer, license model) not being initialized. Give the user an actionable message.
            _logger.LogError(ex,
                "Engine execution failed with NullReferenceException — this typically indicates the engine's internal state (license model or assessment model writer) was not properly initialized",
                Array.Empty<object>());
            // The NullReferenceException catch comes before the general one, so that case gets its
            // own code, CVT0011, and a fixed message instead of ex.Message.
            return Result<ControllerExecutionResult>.Failure("CVT0011",
                ("error", "The conversion engine encountered an internal error (null reference). This is typically caused by a missing or inaccessible session data folder, or an uninitialized license model. Ensure the application has write access to its data directory and try again."));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Engine execution failed with exception", Array.Empty<object>());
            return Result<ControllerExecutionResult>.Failure("CVT0008",
                ("error", ex.Message));
        }
    }

    /// <summary>
    /// Picks a single message for the first failing processor, trying sources in a fixed order.
    /// Except for a registry validation error, a diagnostics line is appended.
    /// </summary>
    private static string GetErrorMessageFromExecutionResult(ControllerExecutionResult result)
    {
        // With the null-conditional, a processor whose ExecutionStatus is null also counts as
        // failed.
        var failedProcessor = result.CodeProcessorExecutionsResult?
                                  .FirstOrDefault(p => p.ExecutionStatus?.FinalResult is not FinalResult.Success);

        if (failedProcessor is null)
        {
            // A non-empty list with no failing processor gets generic text. A null or empty list
            // gets the "no processor results" text.
            return result.CodeProcessorExecutionsResult?.Any() == true
                ? "Engine execution failed. Check the output folder for partial results and logs for details."
                : "Engine execution failed: no processor results were returned.";
        }

        string? resolvedErrorMessage = null;
        var hasRegistryValidationError = false;

        // Sources are tried in this order: exception report message, then the
        // RegistryValidationError, ArrangeError, "error" and "message" keys, then text for the
        // final result. The first non-blank one wins.
        var exceptionReportMessage = failedProcessor.ExecutionStatus?.exceptionReport?.Message;
        if (!string.IsNullOrWhiteSpace(exceptionReportMessage))
        {
            resolvedErrorMessage = exceptionReportMessage;
        }

        // Prefer a registry validation error over per-file arrange noise.
        if (string.IsNullOrWhiteSpace(resolvedErrorMessage) &&
            failedProcessor.CustomResultDetails is { } details)
        {
            if (details.TryGetValue("RegistryValidationError", out var registryValidationError) &&
                !string.IsNullOrWhiteSpace(registryValidationError))
            {
                resolvedErrorMessage = registryValidationError;
                // Remembered so the registry message is later returned on its own, without the
                // diagnostics line.
                hasRegistryValidationError = true;
            }

            if (string.IsNullOrWhiteSpace(resolvedErrorMessage) &&
                details.TryGetValue("ArrangeError", out var arrangeError) &&
                !string.IsNullOrWhiteSpace(arrangeError))
            {
                resolvedErrorMessage = arrangeError;
            }

            if (string.IsNullOrWhiteSpace(resolvedErrorMessage) &&
                details.TryGetValue("error", out var errorValue) &&
                !string.IsNullOrWhiteSpace(errorValue))
            {
                resolvedErrorMessage = errorValue;
            }

            if (string.IsNullOrWhiteSpace(resolvedErrorMessage) &&
                details.TryGetValue("message", out var messageValue) &&
                !string.IsNullOrWhiteSpace(messageValue))
            {
                resolvedErrorMessage = messageValue;
            }
        }

        if (string.IsNullOrWhiteSpace(resolvedErrorMessage))
        {
            // For example, Terminated with no other source gives the crash or out-of-memory text.
            // Statuses not listed, including a null status, get the generic partial-results text.
            resolvedErrorMessage = failedProcessor.ExecutionStatus?.FinalResult switch
            {
                FinalResult.Error =>
                    "Engine crashed unexpectedly. Check the logs for details.",
                FinalResult.Cancelled =>
                    "Engine execution was cancelled.",
                FinalResult.Terminated =>
                    "Engine process terminated unexpectedly. The engine may have crashed or run out of memory.",
                _ =>
                    "Engine execution failed. Check the output folder for partial results and logs for details."
            };
        }

        if (hasRegistryValidationError)
        {
            return resolvedErrorMessage;
        }

        var diagnostics = BuildFailureDiagnostics(failedProcessor);
        if (!string.IsNullOrWhiteSpace(diagnostics))
        {
            // The chosen message and the diagnostics line are joined by the platform newline, e.g.
            // "Engine execution was cancelled." then "Code processor diagnostics: worker=… |
            // finalResult=Cancelled".
            return $"{resolvedErrorMessage}{System.Environment.NewLine}{diagnostics}";
        }

        return resolvedErrorMessage;
    }

    private static string BuildFailureDiagnostics(CodeProcessorExecutionResult failedProcessor)
    {
        if (failedProcessor is null)
        {
            return string.Empty;
        }

        // Worker name and final result are always the first two entries. A null status prints as
        // "finalResult=".
        var diagnostics = new List<string>
        {
            $"worker={failedProcessor.CodeProcessorWorkerName}",
            $"finalResult={failedProcessor.ExecutionStatus?.FinalResult}",
        };

        var report = failedProcessor.ExecutionStatus?.exceptionReport;
        if (report is not null)
        {
            // Type, StackTrace and InnerMessage are read by reflection, so a report type without
            // one of them just leaves that entry out. The whole report is then added through
            // ToString.
            AppendIfNotEmpty(diagnostics, "exceptionType", TryGetExceptionReportProperty(report, "Type"));
            AppendIfNotEmpty(diagnostics, "stackTrace", TryGetExceptionReportProperty(report, "StackTrace"));
            AppendIfNotEmpty(diagnostics, "innerMessage", TryGetExceptionReportProperty(report, "InnerMessage"));
            AppendIfNotEmpty(diagnostics, "exceptionReport", TryTruncate(report.ToString()));
        }

        if (failedProcessor.CustomResultDetails != null)
        {
            // Keeps non-blank details whose key contains error, exception, stack, arrange or
            // message (ignoring case), except RegistryValidationError, up to 8 in dictionary
            // order. A key like "ArrangeError" matches twice but is added once.
            foreach (var kv in failedProcessor.CustomResultDetails
                         .Where(kv => !string.IsNullOrWhiteSpace(kv.Value))
                         .Where(kv => !string.Equals(kv.Key, "RegistryValidationError", System.StringComparison.Ordinal))
                         .Where(kv => kv.Key.Contains("error", System.StringComparison.OrdinalIgnoreCase) ||
                                      kv.Key.Contains("exception", System.StringComparison.OrdinalIgnoreCase) ||
                                      kv.Key.Contains("stack", System.StringComparison.OrdinalIgnoreCase) ||
                                      kv.Key.Contains("arrange", System.StringComparison.OrdinalIgnoreCase) ||
                                      kv.Key.Contains("message", System.StringComparison.OrdinalIgnoreCase))
                         .Take(8))
            {
                AppendIfNotEmpty(diagnostics, $"detail[{kv.Key}]", kv.Value);
            }
        }

        if (diagnostics.Count == 0)
        {
            return string.Empty;
        }

        var builder = new StringBuilder("Code processor diagnostics: ");
        // Entries are joined with " | " after a fixed prefix, giving "Code processor diagnostics:
        // worker=W | finalResult=Error | …".
        builder.Append(string.Join(" | ", diagnostics));
        return builder.ToString();
    }

    private static void AppendIfNotEmpty(List<string> diagnostics, string key, string? value)
    {
        if (!string.IsNullOrWhiteSpace(value))
        {
            // Each value is truncated, so no single entry is longer than 1200 characters plus the
            // suffix.
            diagnostics.Add($"{key}={TryTruncate(value)}");
        }
    }

    private static string? TryGetExceptionReportProperty(object exceptionReport, string propertyName)
    {
        try
        {
            // GetProperty finds only a public instance property by exact name. A missing property,
            // a null value or any exception during lookup gives null.
            var property = exceptionReport.GetType().GetProperty(propertyName);
            var value = property?.GetValue(exceptionReport);
            return value?.ToString();
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Null or empty input returns an empty string. Otherwise the output stays on one line and is
    /// capped at maxLength characters plus a 14-character suffix.
    /// </summary>
    private static string TryTruncate(string? value, int maxLength = 1200)
    {
        if (string.IsNullOrEmpty(value))
        {
            return string.Empty;
        }

        // Only Environment.NewLine is replaced, with a literal backslash-n. On Windows a lone "\n"
        // stays as it is. The replacement runs before the length check, so on Linux each newline
        // adds one character.
        var singleLine = value.Replace(System.Environment.NewLine, "\\n");
        if (singleLine.Length > maxLength)
        {
            // For example, a 1500-character value becomes its first 1200 characters plus
            // "...(truncated)", 1214 in total.
            return singleLine.Substring(0, maxLength) + "...(truncated)";
        }

        return singleLine;
    }
}
