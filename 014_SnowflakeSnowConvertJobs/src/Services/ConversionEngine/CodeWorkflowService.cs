/*
 * Drives the conversion engine through its runs: conversion, resync, midway resync and mapping,
 * legacy conversion, and a two-step arrange-then-assess flow. Most runs follow the same sequence.
 * They activate the code processor for a dialect, build a string parameter dictionary with project
 * context keys added, create execution parameters, then validate and execute. Project-based runs
 * then bind ETL write edges under the project root, and a binding failure turns an engine success
 * into a failure. Pre-submit helpers scan the input tree, checking that files carry SC tags and
 * listing files with extensions the active dialect does not support.
 */
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeConversion;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine.Arrange;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>
/// Implementation of conversion engine workflow orchestration.
/// Encapsulates SC tag processing and other code file preparation steps.
/// </summary>
public class CodeWorkflowService : ICodeWorkflowService
{
    /// <summary>
    /// Maximum number of files to display in error messages before truncating.
    /// </summary>
    private const int MaxFilesInError = 10;

    /// <summary>
    /// Immutable descriptor for a one-shot engine phase submission. Keeps the
    /// shared submit path independent of any specific phase (parse, assess,
    /// arrange, etc.) — each phase supplies its own flag, execution mode, and
    /// result-stage mapping.
    /// </summary>
    private sealed record EnginePhaseDescriptor(
        string PhaseFlag,
        ExecutionMode Mode,
        CodeSplitExecutionStage ActivationFailedStage,
        CodeSplitExecutionStage ExecutionFailedStage);

    /// <summary>
    /// Runs in Conversion mode with "ArrangeOnly" set to "True". Its failure stages are the same
    /// ones ExecuteEnginePhaseAsync falls back to when no phase is given, so a skipped-arrange
    /// engine run and this phase report failures identically.
    /// </summary>
    private static readonly EnginePhaseDescriptor ArrangePhase = new(
        PhaseFlag: "ArrangeOnly",
        Mode: ExecutionMode.Conversion,
        ActivationFailedStage: CodeSplitExecutionStage.ActivationFailed,
        ExecutionFailedStage: CodeSplitExecutionStage.ArrangeFailed);

    /// <summary>
    /// Runs in Assessment mode with "ParseAndAssess" set, and maps failures to assessment-specific
    /// stages so they stay distinct from arrange failures.
    /// </summary>
    private static readonly EnginePhaseDescriptor AssessmentPhase = new(
        PhaseFlag: "ParseAndAssess",
        Mode: ExecutionMode.Assessment,
        ActivationFailedStage: CodeSplitExecutionStage.AssessmentActivationFailed,
        ExecutionFailedStage: CodeSplitExecutionStage.AssessmentFailed);

    /// <summary>
    /// Parameter keys whose values are extra input paths for path validation. Matching in
    /// ValidateEtlPowerBiInputPath uses array Contains, so key comparison is ordinal and
    /// case-sensitive.
    /// </summary>
    private static readonly string[] EtlPowerBiInputPaths =
    [
        "EtlReplatformSourcesPath",
        "InputRepointing",
        "SeldavexRepointing"
    ];

    /// <summary>
    /// Needs an opening and a closing sc- tag on the same line with at least one character between
    /// them; the two tag names need not match and case is ignored. For example,
    /// "&lt;sc-a&gt;x&lt;/sc-b&gt;" matches but "&lt;sc-a&gt;&lt;/sc-a&gt;" does not.
    /// </summary>
    private static readonly Regex ScTagPattern = new(@"<sc-\w+>.+</sc-\w+>", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private readonly IConversionEngineService _engineService;
    private readonly ICodeConversionOrchestrator _codeConversionOrchestrator;
    private readonly ICoverageArtifactCoordinator _coverageArtifacts;
    /// <summary>
    /// Every project-based run that succeeds in the engine goes through this binding before it
    /// reports success.
    /// </summary>
    private readonly IWriteEdgeRealUnitBindingService _writeEdgeBinding;
    private readonly IDialectArrangerSelector _arrangerSelector;
    private readonly ILogger<CodeWorkflowService> _logger;

    /// <summary>
    /// Initializes a new instance of the CodeWorkflowService class.
    /// </summary>
    /// <param name="engineService">Service for engine operations.</param>
    /// <param name="codeConversionOrchestrator">Orchestrator for validation and source item building.</param>
    /// <param name="coverageArtifacts">Coordinates the post-arrange coverage report and mapper baselines.</param>
    /// <param name="writeEdgeBinding">Binds persisted ETL write edges onto same-file SVTable targets.</param>
    /// <param name="arrangerSelector">Selects the per-dialect SQL arrange backend for the in-process arrange phase.</param>
    /// <param name="logger">Logger instance.</param>
    public CodeWorkflowService(
        IConversionEngineService engineService,
        ICodeConversionOrchestrator codeConversionOrchestrator,
        ICoverageArtifactCoordinator coverageArtifacts,
        IWriteEdgeRealUnitBindingService writeEdgeBinding,
        IDialectArrangerSelector arrangerSelector,
        ILogger<CodeWorkflowService> logger)
    {
        _engineService = engineService;
        _codeConversionOrchestrator = codeConversionOrchestrator;
        _coverageArtifacts = coverageArtifacts;
        _writeEdgeBinding = writeEdgeBinding;
        _arrangerSelector = arrangerSelector;
        _logger = logger;
    }

    /// <inheritdoc />
    public IReadOnlyList<string> SaveCoverageBaselines(string projectRoot, string? filter = null)
    {
        IReadOnlyList<string> warnings;
        // Any exception except cancellation is turned into a single returned warning, so a
        // baseline failure never fails the caller, while cancellation still propagates.
        try
        {
            warnings = _coverageArtifacts.SaveBaselines(projectRoot, filter);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            _logger.LogWarning(ex, "Coverage baselines were not saved; conversion is unaffected.");
            return [$"Coverage baselines were not saved: {ex.Message}"];
        }

        // Each warning is logged separately and the same list is returned, so the caller can show
        // them as well.
        foreach (var warning in warnings)
        {
            _logger.LogWarning("{Warning}", warning);
        }

        return warnings;
    }

    /// <inheritdoc />
    public async Task<Result<CodeSplitExecutionResult>> RunArrangeAndAssessAsync(
        CodeSplitExecutionRequest request)
    {
        CurrentProjectPaths paths = request.ProjectPaths;
        // The arranger is null either when arrange is skipped or when the selector has no
        // in-process backend for the dialect; the second case falls through to the engine's
        // ArrangeOnly phase below.
        IDialectArranger? arranger = request.SkipSqlArrange ? null : _arrangerSelector.Select(request.SourceDialect);

        CodeSplitExecutionResult arrangeResult;
        if (arranger is not null)
        {
            // The in-process arranger writes next to its input. For example, "/p/in/" is trimmed
            // to "/p/in" and output goes to "/p/in_Processed".
            _logger.LogInformation("Splitting {SourceDialect} code in process", request.SourceDialect);
            arrangeResult = await arranger.ArrangeAsync(
                new DialectArrangeRequest(
                    request.SourceDialect,
                    request.ArrangeInputPath,
                    Path.TrimEndingDirectorySeparator(request.ArrangeInputPath) + "_Processed"),
                request.CancellationToken);
        }
        else if (request.SkipSqlArrange)
        {
            // A null phase means Conversion mode with no phase flag set, and failures are reported
            // as ActivationFailed or ArrangeFailed.
            arrangeResult = await ExecuteEnginePhaseAsync(
                sourceDialect: request.SourceDialect,
                inputPath: request.ArrangeInputPath,
                projectPaths: paths,
                phase: null,
                reportsPath: paths.ConversionReports,
                sourceId: request.SourceId,
                additionalParameters: request.AdditionalParameters);
        }
        else
        {
            arrangeResult = await ExecuteEnginePhaseAsync(
                sourceDialect: request.SourceDialect,
                inputPath: request.ArrangeInputPath,
                projectPaths: paths,
                phase: ArrangePhase,
                reportsPath: paths.ConversionReports,
                sourceId: request.SourceId,
                additionalParameters: request.AdditionalParameters);
        }

        // Returning here skips the callback, report relocation and assessment, even when
        // ToWorkflowResult turns an INT0008 fallback-stage failure into success.
        if (!arrangeResult.IsSuccess)
        {
            return ToWorkflowResult(arrangeResult);
        }

        // The callback runs only after a successful arrange and before any reports are moved;
        // exceptions it throws are not caught here.
        CodeSplitExecutionResult postArrangeResult = await InvokePostArrangeCallbackAsync(request.OnArrangeSucceededAsync);
        if (!postArrangeResult.IsSuccess)
        {
            return ToWorkflowResult(postArrangeResult);
        }

        // Arrange reports are moved out of the source tree before assessment runs, and this
        // happens only once both arrange and the callback have succeeded.
        RelocateArrangeReports(paths);

        if (request.SkipAssessment)
        {
            // Without assessment, the arrange result is returned with its own details.
            return ToWorkflowResult(arrangeResult);
        }

        // Assessment reads AssessmentInputPath, which can differ from the arrange input, and
        // writes to the same conversion reports path.
        CodeSplitExecutionResult assessResult = await ExecuteEnginePhaseAsync(
            sourceDialect: request.SourceDialect,
            inputPath: request.AssessmentInputPath,
            projectPaths: paths,
            phase: AssessmentPhase,
            reportsPath: paths.ConversionReports,
            sourceId: request.SourceId,
            additionalParameters: request.AdditionalParameters);

        // Stage and error come from assessment, while details are merged with arrange values
        // winning on key clashes. For example, arrange {A:1} and assess {A:2, B:3} give {A:1,
        // B:3}. Details are merged even when assessment failed.
        CodeSplitExecutionResult merged = assessResult with
        {
            Details = MergeDetails(arrangeResult.Details, assessResult.Details),
        };
        return ToWorkflowResult(merged);
    }

    /// <summary>
    /// An empty or null side returns the other dictionary as is, without copying. When both are
    /// null, the result is null. Only a merge of two non-empty dictionaries allocates a new
    /// dictionary.
    /// </summary>
    private static IReadOnlyDictionary<string, string>? MergeDetails(
        IReadOnlyDictionary<string, string>? arrange,
        IReadOnlyDictionary<string, string>? assess)
    {
        if (assess is not { Count: > 0 })
        {
            return arrange;
        }

        if (arrange is not { Count: > 0 })
        {
            return assess;
        }

        var merged = new Dictionary<string, string>(arrange);
        foreach (var (key, value) in assess)
        {
            merged.TryAdd(key, value);
        }

        return merged;
    }

    /// <inheritdoc />
    public Result ResetEngineProcessor()
        => _engineService.ResetCodeProcessor(ExecutionMode.Conversion);

    /// <inheritdoc />
    public async Task<Result<CodeSplitExecutionResult>> RunAssessOnlyAsync(
        CodeAssessmentExecutionRequest request)
    {
        Dictionary<string, string>? parameters = null;
        // The dictionary stays null when the run is not midway and there are no extra parameters.
        // The copy leaves the request's dictionary untouched, and the midway flag is written after
        // the copy so it overrides a same-named key from the request.
        if (request.MidwayWorkflow || request.AdditionalParameters is { Count: > 0 })
        {
            parameters = new Dictionary<string, string>();
            if (request.AdditionalParameters is not null)
            {
                foreach (var kvp in request.AdditionalParameters)
                {
                    parameters[kvp.Key] = kvp.Value;
                }
            }

            if (request.MidwayWorkflow)
            {
                parameters["MidwayWorkflow"] = "True";
            }
        }

        // Progress is forwarded so ExecuteEnginePhaseAsync can observe engine progress for the
        // length of the run.
        var assessResult = await ExecuteEnginePhaseAsync(
            sourceDialect: request.SourceDialect,
            inputPath: request.AssessmentInputPath,
            projectPaths: request.ProjectPaths,
            phase: AssessmentPhase,
            reportsPath: request.ProjectPaths.ConversionReports,
            sourceId: request.SourceId,
            additionalParameters: parameters,
            progress: request.Progress);

        // A failed assessment is downgraded only when the request allows it and the error's
        // context says registry operations will be skipped. Because ExecuteEnginePhaseAsync
        // returns before binding on a failure, write edges are bound here instead, and a bind
        // failure still fails the result.
        if (!request.RegistryValidationIsFatal
            && !assessResult.IsSuccess
            && IsRegistryValidationError(assessResult.Error))
        {
            _logger.LogWarning("Assessment reported registry validation error in code-already-split mode; treating as non-fatal");
            return this.BindWriteEdges(request.ProjectPaths.ProjectRoot, CodeSplitExecutionResult.Completed);
        }

        return ToWorkflowResult(assessResult);
    }

    /// <inheritdoc />
    public async Task<Result> RunResyncAsync(CodeResyncExecutionRequest request)
    {
        // Activation and then reset come before any parameters are built. The same order is used
        // by both midway methods below.
        CurrentProjectPaths paths = request.ProjectPaths;

        var activateResult = _engineService.ActivateCodeProcessor(request.SourceDialect, ExecutionMode.Conversion);
        if (!activateResult.Ok)
        {
            return activateResult;
        }

        var resetResult = _engineService.ResetCodeProcessor(ExecutionMode.Conversion);
        if (!resetResult.Ok)
        {
            return resetResult;
        }

        // Resync reads the project's Snowflake path and labels its source language "Snowflake",
        // whatever dialect was used to activate the processor.
        var additionalParameters = new Dictionary<string, string>
        {
            ["SourceLanguage"] = "Snowflake",
            ["ReSync"] = "True"
        };

        // The changes path is passed only when it is non-empty.
        if (!string.IsNullOrEmpty(request.ResyncChangesPath))
        {
            additionalParameters["ResyncChangesPath"] = request.ResyncChangesPath;
        }

        // Project context is written last, so it overwrites any of its four keys already present.
        AddProjectContextParameters(additionalParameters, paths);

        var executionParameters = _engineService.CreateExecutionParameters(
            paths.Snowflake,
            paths.EngineOutput,
            additionalParameters,
            ExecutionMode.Conversion,
            paths.ConversionReports,
            paths.Logs);

        var validateAndExecuteResult = await _engineService.ValidateAndExecuteAsync(executionParameters);

        // The execution data is not used here; only success matters before binding write edges.
        if (!validateAndExecuteResult.TryRead(out _, out var error))
        {
            return Result.Failure(error);
        }

        return BindWriteEdges(paths.ProjectRoot);
    }

    /// <inheritdoc />
    public async Task<Result<Dictionary<string, string>>> RunMidwayResyncAsync(CodeMidwayResyncExecutionRequest request)
    {
        // Midway resync returns the engine's custom result details once write edges are bound.
        CurrentProjectPaths paths = request.ProjectPaths;

        var activateResult = _engineService.ActivateCodeProcessor(request.SourceDialect, ExecutionMode.Conversion);
        if (!activateResult.Ok)
        {
            return Result<Dictionary<string, string>>.Failure(activateResult.Error);
        }

        var resetResult = _engineService.ResetCodeProcessor(ExecutionMode.Conversion);
        if (!resetResult.Ok)
        {
            return Result<Dictionary<string, string>>.Failure(resetResult.Error);
        }

        // The mapping file is passed under the same key that midway mapping uses for its output
        // file.
        var additionalParameters = new Dictionary<string, string>
        {
            ["SourceLanguage"] = "Snowflake",
            ["MidwayReSync"] = "True",
            ["MidwayMappingFilePath"] = request.MappingFilePath
        };

        AddProjectContextParameters(additionalParameters, paths);

        var executionParameters = _engineService.CreateExecutionParameters(
            paths.Snowflake,
            paths.EngineOutput,
            additionalParameters,
            ExecutionMode.Conversion,
            paths.ConversionReports,
            paths.Logs);

        var validateAndExecuteResult = await _engineService.ValidateAndExecuteAsync(executionParameters);

        if (!validateAndExecuteResult.TryRead(out var executionResult, out var error))
        {
            return Result<Dictionary<string, string>>.Failure(error);
        }

        // If binding fails, the extracted details are discarded and only the bind error is
        // returned.
        return BindWriteEdges(paths.ProjectRoot, ExtractCustomDetails(executionResult));
    }

    /// <inheritdoc />
    public async Task<Result<Dictionary<string, string>>> RunMidwayMappingAsync(CodeMidwayMappingExecutionRequest request)
    {
        // Unlike resync, midway mapping reads from the request's input path and writes the mapping
        // to MappingOutputPath.
        CurrentProjectPaths paths = request.ProjectPaths;

        var activateResult = _engineService.ActivateCodeProcessor(request.SourceDialect, ExecutionMode.Conversion);
        if (!activateResult.Ok)
        {
            return Result<Dictionary<string, string>>.Failure(activateResult.Error);
        }

        var resetResult = _engineService.ResetCodeProcessor(ExecutionMode.Conversion);
        if (!resetResult.Ok)
        {
            return Result<Dictionary<string, string>>.Failure(resetResult.Error);
        }

        var additionalParameters = new Dictionary<string, string>
        {
            ["SourceLanguage"] = "Snowflake",
            ["MidwayMapping"] = "True",
            ["MidwayMappingFilePath"] = request.MappingOutputPath
        };

        AddProjectContextParameters(additionalParameters, paths);

        var executionParameters = _engineService.CreateExecutionParameters(
            request.InputPath,
            paths.EngineOutput,
            additionalParameters,
            ExecutionMode.Conversion,
            paths.ConversionReports,
            paths.Logs);

        var validateAndExecuteResult = await _engineService.ValidateAndExecuteAsync(executionParameters);

        if (!validateAndExecuteResult.TryRead(out var executionResult, out var error))
        {
            return Result<Dictionary<string, string>>.Failure(error);
        }

        return BindWriteEdges(paths.ProjectRoot, ExtractCustomDetails(executionResult));
    }

    /// <inheritdoc />
    public async Task<Result> RunConversionAsync(CodeConversionExecutionRequest request)
    {
        // This run activates without a reset and passes no SourceId.
        CurrentProjectPaths paths = request.ProjectPaths;

        var activateResult = _engineService.ActivateCodeProcessor(request.SourceDialect, ExecutionMode.Conversion);
        if (!activateResult.Ok)
        {
            return activateResult;
        }

        var parameters = new Dictionary<string, string>
        {
            ["SourceLanguage"] = request.SourceDialect.ToString(),
        };

        if (request.MidwayWorkflow)
        {
            parameters["MidwayWorkflow"] = "True";
        }

        // Coverage settings are applied before project context, so project keys win on any
        // overlap.
        CoverageMappingEmission.Apply(parameters, request.SourceDialect);
        AddProjectContextParameters(parameters, paths);

        var executionParameters = _engineService.CreateExecutionParameters(
            request.InputPath,
            paths.EngineOutput,
            parameters,
            ExecutionMode.Conversion,
            paths.ConversionReports,
            paths.Logs);

        var validateAndExecuteResult = await _engineService.ValidateAndExecuteAsync(executionParameters);

        if (!validateAndExecuteResult.TryRead(out _, out var error))
        {
            return Result.Failure(error);
        }

        return BindWriteEdges(paths.ProjectRoot);
    }

    /// <summary>
    /// Runs outside a project layout. The output, reports and logs all sit under the request's
    /// output path, no project context keys are added, no write edges are bound, and the raw
    /// controller result is returned.
    /// </summary>
    public async Task<Result<ControllerExecutionResult>> RunLegacyConversionAsync(LegacyConversionRequest request)
    {
        var activateResult = _engineService.ActivateCodeProcessor(request.SourceDialect, ExecutionMode.Conversion);
        if (!activateResult.Ok)
        {
            return Result<ControllerExecutionResult>.Failure(activateResult.Error);
        }

        // The request's parameters are copied first, and the initializer entries then overwrite
        // any SourceLanguage or DisableRegistry they held.
        var parameters = new Dictionary<string, string>(request.AdditionalParameters)
        {
            ["SourceLanguage"] = request.SourceDialect.ToString(),
            ["DisableRegistry"] = "True"
        };
        // For an output path "/out", reports go to "/out/reports" and logs to "/out/logs".
        var legacyReportsPath = Path.Combine(request.OutputPath, "reports");
        var legacyLogsPath = Path.Combine(request.OutputPath, "logs");
        // This collects the values of any ETL, Power BI or Seldavex input keys present. The engine
        // can then validate those extra paths together with the input and output paths.
        var etlInputPaths = ValidateEtlPowerBiInputPath(parameters);
        var validateLegacySubmitPaths = _engineService.ValidateSubmitPathsForConversion(
            request.InputPath,
            request.OutputPath,
            etlInputPaths);
        // A path validation failure returns before execution parameters are created.
        if (!validateLegacySubmitPaths.Ok)
        {
            return Result<ControllerExecutionResult>.Failure(validateLegacySubmitPaths.Error);
        }

        var executionParameters = _engineService.CreateExecutionParameters(
            request.InputPath,
            request.OutputPath,
            parameters,
            ExecutionMode.Conversion,
            legacyReportsPath,
            legacyLogsPath);

        return await _engineService.ValidateAndExecuteAsync(executionParameters);
    }

    /// <summary>
    /// Shared one-shot submission. Later writes win on key clashes: caller parameters are copied
    /// first, then SourceLanguage, the phase flag, SourceId, and finally project context. For
    /// example, a caller-supplied SourceLanguage is replaced by the dialect name.
    /// </summary>
    private async Task<CodeSplitExecutionResult> ExecuteEnginePhaseAsync(
        SourceDialect sourceDialect,
        string inputPath,
        CurrentProjectPaths projectPaths,
        EnginePhaseDescriptor? phase,
        string reportsPath,
        string? sourceId = null,
        IReadOnlyDictionary<string, string>? additionalParameters = null,
        IProgress<EngineProgressUpdate>? progress = null)
    {
        // With no phase descriptor, the run uses Conversion mode and the default failure stages.
        var mode = phase?.Mode ?? ExecutionMode.Conversion;

        var activateResult = _engineService.ActivateCodeProcessor(sourceDialect, mode);
        if (!activateResult.Ok)
        {
            return new CodeSplitExecutionResult(
                phase?.ActivationFailedStage ?? CodeSplitExecutionStage.ActivationFailed,
                activateResult.Error);
        }

        // Copying into a fresh dictionary lets the fixed keys below be set without touching the
        // caller's read-only dictionary.
        var parameters = new Dictionary<string, string>();
        if (additionalParameters is not null)
        {
            foreach (var kvp in additionalParameters)
            {
                parameters[kvp.Key] = kvp.Value;
            }
        }

        parameters["SourceLanguage"] = sourceDialect.ToString();
        if (phase is not null)
        {
            parameters[phase.PhaseFlag] = "True";
        }

        // A null or empty source id is left out entirely.
        if (!string.IsNullOrEmpty(sourceId))
        {
            parameters["SourceId"] = sourceId;
        }

        AddProjectContextParameters(parameters, projectPaths);

        var executionParameters = _engineService.CreateExecutionParameters(
            inputPath,
            projectPaths.EngineOutput,
            parameters,
            mode,
            reportsPath,
            projectPaths.Logs);

        Result<ControllerExecutionResult> result;
        // A using statement accepts null, so nothing is observed without a progress sink. The
        // observer is disposed once execution ends, including when it throws.
        using (progress is null ? null : _engineService.ObserveProgress(progress))
        {
            result = await _engineService.ValidateAndExecuteAsync(executionParameters);
        }

        if (!result.Ok)
        {
            return new CodeSplitExecutionResult(
                phase?.ExecutionFailedStage ?? CodeSplitExecutionStage.ArrangeFailed,
                result.Error);
        }

        // Binding runs only after a successful execution. A failed bind that carries an error is
        // reported as WriteEdgeBindingFailed rather than as an engine stage.
        var bindResult = BindWriteEdges(projectPaths.ProjectRoot);
        if (bindResult is { Ok: false, Error: { } bindError })
        {
            return new CodeSplitExecutionResult(CodeSplitExecutionStage.WriteEdgeBindingFailed, bindError);
        }

        var customDetails = ExtractCustomDetails(result.Data);
        return new CodeSplitExecutionResult(
            CodeSplitExecutionStage.Succeeded,
            Details: customDetails);
    }

    /// <summary>
    /// Binds persisted write edges under the project root, logging and returning the error on
    /// failure.
    /// </summary>
    private Result BindWriteEdges(string projectRoot)
    {
        if (!_writeEdgeBinding.Bind(projectRoot).TryRead(out _, out var error))
        {
            _logger.LogError("Failed to bind ETL write edges onto real table units: {Error}", error);
            return Result.Failure(error);
        }

        return Result.Success();
    }

    /// <summary>
    /// Wraps a value in a result. On a bind failure the value is dropped and only the error is
    /// returned.
    /// </summary>
    private Result<T> BindWriteEdges<T>(string projectRoot, T value)
    {
        return BindWriteEdges(projectRoot) is { Ok: false, Error: { } bindError }
            ? Result<T>.Failure(bindError)
            : Result<T>.Success(value);
    }

    /// <summary>
    /// A missing callback counts as success. A failing callback becomes PostArrangeFailed carrying
    /// its error.
    /// </summary>
    private static async Task<CodeSplitExecutionResult> InvokePostArrangeCallbackAsync(
        Func<Task<Result>>? onArrangeSucceededAsync)
    {
        if (onArrangeSucceededAsync is null)
        {
            return CodeSplitExecutionResult.Completed;
        }

        var postArrange = await onArrangeSucceededAsync();
        return postArrange.Ok
            ? CodeSplitExecutionResult.Completed
            : new CodeSplitExecutionResult(CodeSplitExecutionStage.PostArrangeFailed, postArrange.Error);
    }

    /// <summary>
    /// On the INT0008 fallback, the success still wraps the failed stage and error, so callers can
    /// tell a fallback apart from a clean success by inspecting the value.
    /// </summary>
    private static Result<CodeSplitExecutionResult> ToWorkflowResult(CodeSplitExecutionResult result)
    {
        // INT0008 = registry pre-processing failed. When that is the cause, the engine
        // still produced migrated code, so keep the flow alive and let the final
        // pipeline flag use the arrangement-only layout instead of aborting the run.
        var isRegistryPreProcessingError = result.Error?.Code == "INT0008";

        // Stages that fall back to the code-conversion-only layout count as success when the
        // cause is INT0008. A failure with no error object is reported as CVT0008 with the
        // stage name.
        if (result.IsSuccess || (result.Stage.ShouldFallbackToCodeConversionOnlyLayout() && isRegistryPreProcessingError))
        {
            return Result<CodeSplitExecutionResult>.Success(result);
        }

        return result.Error is not null
            ? Result<CodeSplitExecutionResult>.Failure(result.Error)
            : Result<CodeSplitExecutionResult>.Failure(
                "CVT0008",
                ("stage", result.Stage.ToString()));
    }

    /// <summary>
    /// Returns false for a null error, a missing "error" context entry, or a non-string value.
    /// Otherwise it does a case-insensitive substring check.
    /// </summary>
    private static bool IsRegistryValidationError(Error? error)
    {
        if (error is null) return false;
        if (error.Context.TryGetValue("error", out var errorDetail) && errorDetail is string errorString)
        {
            // Registry validation errors in "code already split" mode are non-fatal —
            // SnowConvert falls back to "no-registry mode" automatically.
            return errorString.Contains("Registry operations will be skipped", StringComparison.OrdinalIgnoreCase);
        }
        return false;
    }

    /// <inheritdoc />
    public Result<CodeConversionPreparationResult> PrepareCodeConversionExecution(
        CodeConversionPreparationRequest request)
    {
        // Any exception during preparation becomes CVT0007 carrying the exception message. Nothing
        // is executed here; only validated parameters are returned.
        try
        {
            var activateResult = _engineService.ActivateCodeProcessor(request.SourceDialect, ExecutionMode.Conversion);
            if (!activateResult.Ok)
            {
                // An activation failure with no error object is still reported as CVT0007, using
                // the reason GetErrorReason gives for null.
                return activateResult.Error is not null
                    ? Result<CodeConversionPreparationResult>.Failure(activateResult.Error)
                    : Result<CodeConversionPreparationResult>.Failure(
                        "CVT0007",
                        ("error", GetErrorReason(null)));
            }

            var paths = request.ProjectPaths;
            // The project keys are written into the request's own dictionary, which is then used
            // for path collection and passed on to CreateExecutionParameters.
            AddProjectContextParameters(request.AdditionalParameters, paths);
            var etlInputPaths = ValidateEtlPowerBiInputPath(request.AdditionalParameters);
            var validateConversionSubmitPaths = _engineService.ValidateSubmitPathsForConversion(
                request.InputPath,
                paths.EngineOutput,
                etlInputPaths);
            if (!validateConversionSubmitPaths.Ok)
            {
                return validateConversionSubmitPaths.Error is not null
                    ? Result<CodeConversionPreparationResult>.Failure(validateConversionSubmitPaths.Error)
                    : Result<CodeConversionPreparationResult>.Failure(
                        "CVT0007",
                        ("error", GetErrorReason(null)));
            }

            var executionParameters = _engineService.CreateExecutionParameters(
                request.InputPath,
                paths.EngineOutput,
                request.AdditionalParameters,
                ExecutionMode.Conversion,
                paths.ConversionReports,
                paths.Logs);

            // Only ValidationSucceeded and the error message are used. The descriptor itself is
            // not kept, and a missing message becomes "Validation failed".
            var result = _codeConversionOrchestrator.ValidateAndGetCodeDescriptor(executionParameters);
            if (!result.ValidationSucceeded)
            {
                var errorMessage = result.Error?.Message ?? "Validation failed";
                return Result<CodeConversionPreparationResult>.Failure("CVT0007", ("error", errorMessage));
            }

            return Result<CodeConversionPreparationResult>.Success(new CodeConversionPreparationResult(executionParameters));
        }
        catch (Exception ex)
        {
            return Result<CodeConversionPreparationResult>.Failure(
                "CVT0007",
                ("error", ex.Message));
        }
    }

    /// <inheritdoc />
    public void AddProjectContextParameters(
        Dictionary<string, string> parameters,
        CurrentProjectPaths projectPaths)
    {
        // Always overwrites these four keys. Both WorkingDirectory and EtlTargetBasePath point at
        // the project's Snowflake path.
        parameters["ProjectPath"] = projectPaths.ProjectRoot;
        parameters["WorkingDirectory"] = projectPaths.Snowflake;
        parameters["ArtifactsPath"] = projectPaths.Artifacts;
        parameters["EtlTargetBasePath"] = projectPaths.Snowflake;
    }

    /// <inheritdoc />
    public string GetErrorReason(Error? error)
        => ConversionErrorReason.From(error);

    /// <inheritdoc />
    public Result ValidateScTagsPresent(string inputPath, SourceDialect dialect, out bool usedFullScanFallback, out IReadOnlyList<string> blankFiles, IReadOnlySet<string>? excludedExtensions = null)
    {
        // Both out values are set before any early return, so an activation failure leaves no
        // fallback flag and an empty blank list.
        usedFullScanFallback = false;
        blankFiles = [];

        var activateResult = _engineService.ActivateCodeProcessor(dialect, ExecutionMode.Conversion);
        if (!activateResult.Ok)
        {
            return activateResult;
        }

        HashSet<string>? extensions = null;
        // If the extension lookup fails, the filter gets a null set and the fallback flag tells
        // the caller that every file was scanned.
        Result<IEnumerable<string>> extensionsResult = _engineService.GetSupportedExtensions();
        if (extensionsResult.Ok)
        {
            extensions = extensionsResult.Data?.ToHashSet(StringComparer.OrdinalIgnoreCase);
        }
        else
        {
            usedFullScanFallback = true;
            _logger.LogWarning(
                "Could not determine supported file extensions for {Dialect}. SC-tag validation will scan all files.",
                dialect);
        }

        // Files are dropped if their extension (including the dot, as Path.GetExtension returns
        // it) is dialect-exempt or excluded by the caller; each set uses its own comparer.
        var scTagExemptExtensions = dialect.GetScTagExemptExtensions();
        var filesToProcess = ConversionEngineSourcePaths.EnumerateFilesUnderInputPath(inputPath, missingDirectoryYieldsEmpty: false)
            .Where(f => ConversionEngineSourcePaths.MatchesExtensionFilter(f, extensions, excludeEmptyExtensions: false)
                && (scTagExemptExtensions is null || !scTagExemptExtensions.Contains(Path.GetExtension(f)))
                && (excludedExtensions is null || !excludedExtensions.Contains(Path.GetExtension(f))))
            .ToList();

        // Separate blank files from non-blank files to avoid double-reading
        var basePath = File.Exists(inputPath) ? Path.GetDirectoryName(inputPath)! : inputPath;
        // A file counts as blank when every line is empty or whitespace, which includes a
        // zero-length file. Blank files are reported through the out list rather than as a
        // failure.
        var blankFilePaths = filesToProcess.Where(IsBlankFile).ToList();
        blankFiles = blankFilePaths.Select(f => Path.GetRelativePath(basePath, f)).ToList();

        // Only non-blank files are read for tags. Each read stops at the first line that matches.
        var validFiles = filesToProcess.Except(blankFilePaths).ToList();
        var filesWithoutTags = validFiles.Where(f => !FileContainsScTag(f)).ToList();

        // Success also covers an input with no files or only blank files.
        if (filesWithoutTags.Count == 0)
        {
            return Result.Success();
        }

        // For example, with 13 untagged files the first 10 relative paths are listed, followed by
        // "... and 3 more", and TotalCount is 13.
        var displayFiles = filesWithoutTags.Take(MaxFilesInError).Select(f => Path.GetRelativePath(basePath, f));
        var fileList = string.Join("\n", displayFiles);
        if (filesWithoutTags.Count > MaxFilesInError)
        {
            fileList += $"\n... and {filesWithoutTags.Count - MaxFilesInError} more";
        }

        return Result.Failure("ADD0010",
            ("FilesWithoutTags", fileList),
            ("TotalCount", filesWithoutTags.Count));
    }

    /// <inheritdoc />
    public Result<IReadOnlyList<string>> FindUnsupportedSourceFiles(string inputPath, SourceDialect dialect, IReadOnlySet<string>? excludedExtensions = null)
    {
        // Unlike SC-tag validation, an extension lookup failure here is returned as an error,
        // because unsupported files cannot be identified without it.
        var activateResult = _engineService.ActivateCodeProcessor(dialect, ExecutionMode.Conversion);
        if (!activateResult.Ok)
        {
            return Result<IReadOnlyList<string>>.Failure(activateResult.Error);
        }

        var extensionsResult = GetSupportedExtensions();
        if (!extensionsResult.Ok)
        {
            _logger.LogWarning(
                "Could not determine supported file extensions for {Dialect}. Files that arrange leaves out of source/ cannot be reported.",
                dialect);
            return Result<IReadOnlyList<string>>.Failure(extensionsResult.Error);
        }

        var basePath = File.Exists(inputPath) ? Path.GetDirectoryName(inputPath)! : inputPath;
        // Lists files that are not excluded and do not match a supported extension, as paths
        // relative to the input directory (or the file's directory when the input is a file).
        // Ordinal sorting keeps the output order stable.
        IReadOnlyList<string> unsupported = ConversionEngineSourcePaths.EnumerateFilesUnderInputPath(inputPath, missingDirectoryYieldsEmpty: true)
            .Where(f => (excludedExtensions is null || !excludedExtensions.Contains(Path.GetExtension(f)))
                && !ConversionEngineSourcePaths.MatchesExtensionFilter(f, extensionsResult.Data, excludeEmptyExtensions: false))
            .Select(f => Path.GetRelativePath(basePath, f))
            .Order(StringComparer.Ordinal)
            .ToList();

        return Result<IReadOnlyList<string>>.Success(unsupported);
    }

    public Result<IReadOnlySet<string>> GetSupportedSourceExtensions(SourceDialect dialect)
    {
        var activateResult = _engineService.ActivateCodeProcessor(dialect, ExecutionMode.Conversion);
        // This method checks for a present error object rather than the Ok flag.
        if (activateResult.Error is { } activateError)
        {
            return Result<IReadOnlySet<string>>.Failure(activateError);
        }

        var extensionsResult = GetSupportedExtensions();
        if (extensionsResult.Error is { } extensionsError)
        {
            return Result<IReadOnlySet<string>>.Failure(extensionsError);
        }

        // Null extension data becomes an empty set. Otherwise the returned set is the
        // case-insensitive one built by GetSupportedExtensions.
        return Result<IReadOnlySet<string>>.Success(extensionsResult.Data ?? new HashSet<string>());
    }

    /// <summary>
    /// Builds a case-insensitive extension set, using an empty set when the engine returns no data,
    /// and passes the engine error through on failure.
    /// </summary>
    private Result<HashSet<string>> GetSupportedExtensions()
    {
        var extensionsResult = _engineService.GetSupportedExtensions();
        return extensionsResult.Ok
            ? Result<HashSet<string>>.Success(extensionsResult.Data?.ToHashSet(StringComparer.OrdinalIgnoreCase) ?? [])
            : Result<HashSet<string>>.Failure(extensionsResult.Error!);
    }

    private static bool IsBlankFile(string filePath)
    {
        // All stops at the first non-blank line, so only a blank file is read to the end.
        return File.ReadLines(filePath).All(string.IsNullOrWhiteSpace);
    }

    private static bool FileContainsScTag(string filePath)
    {
        // Stream the file one line at a time.
        foreach (var line in File.ReadLines(filePath))
        {
            // Returns on the first matching line, so the rest of the file is not read.
            if (ScTagPattern.IsMatch(line))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Does nothing when the source tree has no Reports folder. Any existing arrange reports folder
    /// is deleted first, because Directory.Move throws when the destination already exists.
    /// </summary>
    private static void RelocateArrangeReports(CurrentProjectPaths projectPaths)
    {
        var sourceReportsPath = Path.Combine(projectPaths.Source, "Reports");
        if (!Directory.Exists(sourceReportsPath))
        {
            return;
        }

        var arrangeReportsPath = ProjectPaths.GetArrangeReportsPath(projectPaths.ProjectRoot);
        if (Directory.Exists(arrangeReportsPath))
        {
            Directory.Delete(arrangeReportsPath, recursive: true);
        }

        // The conversion reports directory is created before the move.
        Directory.CreateDirectory(ProjectPaths.GetConversionReportsPath(projectPaths.ProjectRoot));
        Directory.Move(sourceReportsPath, arrangeReportsPath);
    }

    /// <summary>
    /// Returns the values of matching keys in dictionary enumeration order, or an empty array when
    /// none are present.
    /// </summary>
    private string[] ValidateEtlPowerBiInputPath(Dictionary<string, string> additionalParameters) =>
        additionalParameters.Where(kvp => EtlPowerBiInputPaths.Contains(kvp.Key)).Select(kvp => kvp.Value).ToArray();

    /// <summary>
    /// Flattens the custom details of all processor results into one dictionary, where the first
    /// value for a key wins. For example, {K:a} then {K:b} gives {K:a}, and the skipped key is
    /// logged at debug level. A null result list gives an empty dictionary.
    /// </summary>
    private Dictionary<string, string> ExtractCustomDetails(ControllerExecutionResult executionResult)
    {
        var customResultDetails = new Dictionary<string, string>();

        if (executionResult.CodeProcessorExecutionsResult == null)
        {
            return customResultDetails;
        }

        foreach (var processorResult in executionResult.CodeProcessorExecutionsResult)
        {
            if (processorResult.CustomResultDetails != null)
            {
                foreach (var detail in processorResult.CustomResultDetails)
                {
                    if (!customResultDetails.TryAdd(detail.Key, detail.Value))
                    {
                        _logger.LogDebug("Duplicate engine result key skipped: {Key}", detail.Key);
                    }
                }
            }
        }

        return customResultDetails;
    }
}
