/*
 * Runs an arrange-only pass on ETL files before an Add run parses its input, and prints the
 * Informatica files that pass skipped. HasSupportedEtlFiles decides both whether the extra engine
 * parameters are built and whether the pass runs, so a run with no claimed ETL files never reaches
 * the engine. The pass sends an EtlArrangeOnly request through the workflow service. It turns a
 * failed call or an unsuccessful result into a failure, using an error code that depends on the
 * dialect. Engine output under the project root is cleaned up on every path that reaches the
 * engine. The engine process is reset only after a successful arrange.
 */
using Spectre.Console;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// Helpers for the Add flow's ETL arrange integration: detects arrangeable ETL packages,
/// runs the arrange-only pre-pass and reports arrange-phase warnings.
/// </summary>
public static class CodeAddEtlArrangeSupport
{
    /// <summary>
    /// Added at the end of every Informatica skip message so the user has somewhere to look for
    /// guidance.
    /// </summary>
    private const string InfPcGuideReference = "See the SCAI Informatica PowerCenter Extraction Guide.";
    /// <summary>True when the add run includes ETL files to arrange.</summary>
    public static bool HasSupportedEtlFiles(IReadOnlyList<CodeAddSourcePlan> plans)
        => plans.FirstOrDefault(p => p.Kind == CodeSourceKind.Etl)?.ClaimedFiles.Count > 0;

    /// <summary>
    /// Error code for arrange failures: CVT0008 for dialects without the new project structure,
    /// ADD0011 otherwise.
    /// </summary>
    public static string EtlArrangeFailureErrorCode(SourceDialect dialect)
        => dialect.SupportsNewProjectStructure()
            ? "ADD0011"
            : "CVT0008";

    /// <summary>
    /// Additional engine parameters that enable ETL arrange, or null when there is nothing to arrange.
    /// </summary>
    public static IReadOnlyDictionary<string, string>? BuildAdditionalParameters(
        IReadOnlyList<CodeAddSourcePlan> plans,
        bool includeEtlArrange = true) =>
        !includeEtlArrange || !HasSupportedEtlFiles(plans)
            ? null
            : new Dictionary<string, string> { ["EtlArrange"] = "True" };

    /// <summary>Builds the arrange + assess request used by the arrange-only pre-pass.</summary>
    public static CodeSplitExecutionRequest CreateEtlArrangeOnlyRequest(
        SourceDialect sourceDialect,
        string arrangeInputPath,
        string assessmentInputPath,
        CurrentProjectPaths projectPaths,
        bool codeConversionOnly,
        string? resolveInformaticaParametersPmRoot = null)
    {
        var additionalParameters = new Dictionary<string, string> { ["EtlArrangeOnly"] = "True" };
        // The PowerCenter root is passed to the engine only when it is non-blank, so a blank value
        // leaves the request with just the EtlArrangeOnly flag.
        if (!string.IsNullOrWhiteSpace(resolveInformaticaParametersPmRoot))
        {
            additionalParameters["ResolveInformaticaParametersPmRoot"] = resolveInformaticaParametersPmRoot;
        }

        return new CodeSplitExecutionRequest(
            sourceDialect,
            arrangeInputPath,
            assessmentInputPath,
            projectPaths,
            codeConversionOnly,
            null,
            null,
            additionalParameters,
            true,
            true,
            default);
    }

    /// <summary>
    /// The arrange-only pre-pass: arrange + assess with the EtlArrangeOnly parameter, run before Parse.
    /// Engine output is cleaned up afterwards; on success the engine process is optionally reset.
    /// </summary>
    public static async Task<EtlArrangeOnlyPassResult> RunEtlArrangeOnlyPassAsync(
        ICodeWorkflowService codeWorkflowService,
        IReadOnlyList<CodeAddSourcePlan> plans,
        SourceDialect dialect,
        string arrangeInputPath,
        string assessmentInputPath,
        CurrentProjectPaths projectPaths,
        bool codeConversionOnly,
        IAnsiConsole console,
        ILogger logger,
        string projectRoot,
        bool resetEngineBeforeNextPass = true,
        string? resolveInformaticaParametersPmRoot = null)
    {
        // Only the first ETL plan is checked. A null or zero claimed-file count gives false, so
        // this returns success with a null stage before any engine call, cleanup or reset.
        if (!HasSupportedEtlFiles(plans))
        {
            return new EtlArrangeOnlyPassResult(Result.Success(), null);
        }

        // Stays null unless the arrange succeeds, and it is the stage reported on the final
        // success result.
        CodeSplitExecutionStage? completedStage = null;
        try
        {
            var arrangeOnlyRequest = CreateEtlArrangeOnlyRequest(
                dialect,
                arrangeInputPath,
                assessmentInputPath,
                projectPaths,
                codeConversionOnly,
                resolveInformaticaParametersPmRoot);

            var splitResult = await codeWorkflowService.RunArrangeAndAssessAsync(arrangeOnlyRequest);
            // The workflow call itself failed, so its error is passed up unchanged and tagged
            // ArrangeFailed.
            if (!splitResult.Ok)
            {
                return new EtlArrangeOnlyPassResult(Result.Failure(splitResult.Error), CodeSplitExecutionStage.ArrangeFailed);
            }

            // Missing data is treated as an ArrangeFailed result with no reason, so it falls into
            // the failure branch below.
            var data = splitResult.Data ?? new CodeSplitExecutionResult(CodeSplitExecutionStage.ArrangeFailed, null, null);
            if (!data.IsSuccess)
            {
                // Gets ADD0011 for dialects that support the new project structure and CVT0008 for
                // the rest, and keeps the engine's stage.
                return new EtlArrangeOnlyPassResult(
                    Result.Failure(EtlArrangeFailureErrorCode(dialect), data.ErrorReason),
                    data.Stage);
            }

            ReportArrangeWarnings(console, logger, data.Details);
            completedStage = data.Stage;
        }
        finally
        {
            // Runs on success, on the early failure returns and when an exception is thrown. A
            // null logger falls back to a no-op logger.
            EngineOutputCleanup.TryCleanup(projectRoot, logger ?? NullLogger.Instance);
        }

        // Reached only after a successful arrange, because every failure returns inside the try. A
        // failed reset replaces the success and is reported as ArrangeFailed.
        if (resetEngineBeforeNextPass)
        {
            // Restart the engine process before the next pass.
            var reset = codeWorkflowService.ResetEngineProcessor();
            if (!reset.Ok)
            {
                return new EtlArrangeOnlyPassResult(reset, CodeSplitExecutionStage.ArrangeFailed);
            }
        }

        return new EtlArrangeOnlyPassResult(Result.Success(), completedStage);
    }

    public static void ReportArrangeWarnings(
        IAnsiConsole console,
        ILogger logger,
        IReadOnlyDictionary<string, string>? details)
    {
        // Null or empty details print nothing.
        if (details is null || details.Count == 0)
        {
            return;
        }

        var parsed = Services.ConversionEngine.EngineEtlArrangeResultsParser.Parse(details);
        // A parse failure only logs a warning and leaves the pass result untouched.
        if (!parsed.Ok || parsed.Data is null)
        {
            if (logger is not null)
            {
                logger.LogWarning(
                    "Arrange-phase warnings suppressed: parser failed ({Reason})",
                    parsed.Error?.Message);
            }

            return;
        }

        var summary = parsed.Data;
        // Only Informatica PowerCenter skips are shown, and any other content in the summary is
        // ignored.
        if (!summary.HasInfPcSkips)
        {
            return;
        }

        foreach (var skip in summary.InfPcSkipped)
        {
            // Escaping keeps brackets in file paths from being read as Spectre markup, which would
            // break the yellow styling.
            console.MarkupLine($"[yellow]⚠ {Markup.Escape(FormatInfPcSkipMessage(skip))}[/]");
        }

        // The total comes from the summary's count rather than from counting the lines printed
        // above.
        console.MarkupLine(
            $"[teal]Skipped {summary.InfPcSkippedCount} Informatica file(s) — could not be arranged. See warnings above.[/]");
    }

    private static string FormatInfPcSkipMessage(InfPcArrangeSkipEntry entry)
        => $"Skipping ETL file '{entry.Path}' ({DescribeInfPcSkipReason(entry.Reason)}). {InfPcGuideReference}";

    /// <summary>
    /// The seven listed reasons all map to one generic description. Any other value is shown as it
    /// stands, so a reason of "X" prints as "reason: X".
    /// </summary>
    private static string DescribeInfPcSkipReason(string reason)
        => reason switch
        {
            "NoWorkflow" or "ParseFailure" or "Deduplicated" or "EmptyRepository"
                or "MissingFolderName" or "MultipleWorkflows" or "MissingElementName"
                => "file could not be split: parse failure, empty repository, or missing element/folder name",
            _ => $"reason: {reason}",
        };
}
