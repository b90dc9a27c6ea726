/*
 * Declares the workflow entry points as one contract. Most take a single request record. All but
 * SaveCoverageBaselines report their outcome through a Result, which carries a payload where the
 * operation yields data: the split result for arrange and assess, or string-to-string maps for the
 * midway steps.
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
/// Runs the conversion engine's workflows for the project commands (add, convert, assess, resync, midway mapping).
/// </summary>
public interface ICodeWorkflowService
{
    /// <summary>
    /// This is the only member that returns a plain list instead of a Result; filter is optional
    /// and defaults to null.
    /// </summary>
    IReadOnlyList<string> SaveCoverageBaselines(string projectRoot, string? filter = null);

    Task<Result<CodeSplitExecutionResult>> RunArrangeAndAssessAsync(CodeSplitExecutionRequest request);

    Result ResetEngineProcessor();

    Task<Result<CodeSplitExecutionResult>> RunAssessOnlyAsync(CodeAssessmentExecutionRequest request);

    Task<Result> RunResyncAsync(CodeResyncExecutionRequest request);

    Task<Result<Dictionary<string, string>>> RunMidwayResyncAsync(CodeMidwayResyncExecutionRequest request);

    Task<Result<Dictionary<string, string>>> RunMidwayMappingAsync(CodeMidwayMappingExecutionRequest request);

    Task<Result> RunConversionAsync(CodeConversionExecutionRequest request);

    /// <summary>
    /// Unlike RunConversionAsync, which yields a bare Result, the legacy path returns the
    /// controller's execution result.
    /// </summary>
    Task<Result<ControllerExecutionResult>> RunLegacyConversionAsync(LegacyConversionRequest request);

    Result<CodeConversionPreparationResult> PrepareCodeConversionExecution(CodeConversionPreparationRequest request);

    /// <summary>
    /// Besides the Result, this reports through out parameters whether a full-scan fallback was
    /// used and which files were blank; excludedExtensions is optional.
    /// </summary>
    Result ValidateScTagsPresent(string inputPath, SourceDialect dialect, out bool usedFullScanFallback, out IReadOnlyList<string> blankFiles, IReadOnlySet<string>? excludedExtensions = null);

    Result<IReadOnlyList<string>> FindUnsupportedSourceFiles(string inputPath, SourceDialect dialect, IReadOnlySet<string>? excludedExtensions = null);

    Result<IReadOnlySet<string>> GetSupportedSourceExtensions(SourceDialect dialect);
}
