/*
 * Defines the request and result records used by the code-split and code-conversion preparation
 * steps, plus helpers for reading results. A split result counts as successful only at the
 * Succeeded stage. Its error reason comes from ConversionErrorReason when an Error is attached,
 * and from the stage name otherwise. ActivationFailed and ArrangeFailed stages signal a fallback
 * to the code-conversion-only layout.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;
using System.Threading.Tasks;
using System.Threading;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>
/// Optional members have defaults, so callers set only what they use; CodeConversionOnly,
/// SkipSqlArrange and SkipAssessment stay false unless they are given.
/// </summary>
public sealed record CodeSplitExecutionRequest(
    SourceDialect SourceDialect,
    string ArrangeInputPath,
    string AssessmentInputPath,
    CurrentProjectPaths ProjectPaths,
    bool CodeConversionOnly = false,
    Func<System.Threading.Tasks.Task<Result>>? OnArrangeSucceededAsync = null,
    string? SourceId = null,
    IReadOnlyDictionary<string, string>? AdditionalParameters = null,
    bool SkipSqlArrange = false,
    bool SkipAssessment = false,
    System.Threading.CancellationToken CancellationToken = default);

public sealed record CodeSplitExecutionResult(
    CodeSplitExecutionStage Stage,
    Error? Error = null,
    IReadOnlyDictionary<string, string>? Details = null)
{
    /// <summary>
    /// One shared success instance, so callers need not build a result with no error and no
    /// details.
    /// </summary>
    public static readonly CodeSplitExecutionResult Completed = new(CodeSplitExecutionStage.Succeeded);

    public bool IsSuccess => Stage == CodeSplitExecutionStage.Succeeded;

    public string ErrorReason => Error is not null ? ConversionErrorReason.From(Error) : Stage.ToString();
}

public static class ConversionErrorReason
{
    /// <summary>
    /// Prefers a non-null value under the context key error, then Details, then Message; for
    /// example, a context error of Timeout wins over any Details text.
    /// </summary>
    public static string From(Error error)
    {
        if (error is null)
        {
            return "Unknown error.";
        }
        if (error.Context.TryGetValue("error", out var reason) && reason is not null)
        {
            return reason.ToString()!;
        }
        return error.Details ?? error.Message;
    }
}

public static class CodeSplitExecutionStageExtensions
{
    /// <summary>
    /// Every other stage, including Succeeded, returns false.
    /// </summary>
    public static bool ShouldFallbackToCodeConversionOnlyLayout(this CodeSplitExecutionStage stage)
        => stage is CodeSplitExecutionStage.ActivationFailed
            or CodeSplitExecutionStage.ArrangeFailed;
}

public sealed record CodeConversionPreparationRequest(
    SourceDialect SourceDialect,
    string InputPath,
    CurrentProjectPaths ProjectPaths,
    Dictionary<string, string>? AdditionalParameters
);

public sealed record CodeConversionPreparationResult(Miberia.Common.Contracts.CodeProcessor.ProductExecutionParameters ExecutionParameters);
