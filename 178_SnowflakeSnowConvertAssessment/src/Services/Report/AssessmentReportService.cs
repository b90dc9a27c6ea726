/*
 * Turns an assessment input into an HTML report and, unless skipped, a PDF, then records the
 * outcome as a completion JSON file. Generate resolves the HTML path, checks every optional input
 * file and directory, creates the output folder, and sends a camelCase JSON request to the Python
 * invoker. It then reads the JSON reply and hands the HTML path to Finish for PDF export. Finish
 * and HtmlOnly store the outcome in _pendingCompletion. PublishResult, which must run after
 * Generate, later consumes it and writes the marker. Failures before Finish leave nothing pending,
 * so no marker is written for them.
 */
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Report;

public sealed class AssessmentReportService : IAssessmentReportService
{
    private readonly IFileSystemService _fileSystem;
    private readonly IAssessmentReportPythonInvoker _python;
    private readonly IAssessmentReportPdfExporter _pdf;
    private readonly ILogger<AssessmentReportService> _logger;
    /// <summary>
    /// Shared between a Generate call and the following PublishResult call. Generate clears it,
    /// only Finish and HtmlOnly set it, and PublishResult takes it and resets it to null.
    /// </summary>
    private ReportCompletion? _pendingCompletion;

    public AssessmentReportService(
        IFileSystemService fileSystem,
        IAssessmentReportPythonInvoker python,
        IAssessmentReportPdfExporter pdf,
        ILogger<AssessmentReportService> logger)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(python);
        ArgumentNullException.ThrowIfNull(pdf);
        ArgumentNullException.ThrowIfNull(logger);
        _fileSystem = fileSystem;
        _python = python;
        _pdf = pdf;
        _logger = logger;
    }

    /// <summary>
    /// Paired JSON written next to the report HTML with the completion state and artifact paths.
    /// <see cref="PublishResult"/> decides whether it is written.
    /// </summary>
    private sealed record ReportCompletion(
        bool Ok,
        string? HtmlPath,
        string? PdfPath,
        string? ErrorCode,
        string? Error);

    public Result<AssessmentReportOutput> Generate(AssessmentReportInput input)
    {
        ArgumentNullException.ThrowIfNull(input);
        // Clears any completion left from an earlier run, so an early return below cannot let
        // PublishResult write a stale marker.
        _pendingCompletion = null;

        try
        {
            // Resolve the output path first so PDF placement / errors can reference it.
            var htmlPath = string.IsNullOrWhiteSpace(input.OutputPath)
                ? AssessmentReportPaths.DefaultHtmlPath(
                    input.ProjectRoot,
                    AssessmentReportPaths.ResolveCustomerDisplayName(_fileSystem, input.ProjectRoot),
                    input.GeneratedAtUtc)
                : input.OutputPath;

            // Validate inputs exist before invoking the report generator.
            foreach (var fileCheck in new[]
            {
                (input.ExclusionJsonPath, "Object exclusion JSON"),
                (input.DynamicSqlJsonPath, "Dynamic SQL analysis JSON"),
                (input.WavesJsonPath, "Waves analysis JSON"),
                (input.AntiPatternsJsonPath, "Anti-patterns assessment JSON"),
                (input.SsisJsonPath, "SSIS assessment JSON"),
                (input.InformaticaJsonPath, "Informatica assessment JSON"),
                (input.DataLineageJsonPath, "Data lineage assessment JSON"),
            })
            {
                var (path, label) = fileCheck;
                // Blank paths mean the input was not supplied and are skipped. A supplied but
                // missing path fails with ASM0027 before any Python work starts.
                if (!string.IsNullOrWhiteSpace(path) && !_fileSystem.FileExists(path))
                {
                    return Result<AssessmentReportOutput>.Failure("ASM0027", label + " not found: " + path);
                }
            }

            foreach (var dirCheck in new[]
            {
                (input.RegistryDir, "Registry directory"),
                (input.SnowConvertReportsDir, "SnowConvert reports directory"),
                (input.InformaticaSourceDir, "Informatica source directory"),
            })
            {
                var (path, label) = dirCheck;
                if (!string.IsNullOrWhiteSpace(path) && !_fileSystem.DirectoryExists(path))
                {
                    return Result<AssessmentReportOutput>.Failure("ASM0027", label + " not found: " + path);
                }
            }

            // Make sure the output dir exists up-front so failures surface with clear messages.
            var outDir = _fileSystem.GetDirectoryName(htmlPath);
            // A path with no directory part, such as a bare file name, yields an empty name and
            // skips creation.
            if (!string.IsNullOrEmpty(outDir))
            {
                try
                {
                    _fileSystem.CreateDirectory(outDir);
                }
                catch (Exception ex)
                {
                    return Result<AssessmentReportOutput>.Failure(
                        "ASM0027", "Unable to create output directory '" + outDir + "': " + ex.Message);
                }
            }

            // The timeout only matters when a PDF will be produced. A zero or negative value with
            // SkipPdf false fails here, before the HTML is generated.
            if (!input.SkipPdf && input.PdfTimeout <= TimeSpan.Zero)
            {
                return Result<AssessmentReportOutput>.Failure(
                    "ASM0027", "PDF timeout must be greater than zero.");
            }

            // Property names are already camelCase. WhenWritingNull drops unset optional paths
            // from the request instead of sending them as null.
            var requestJson = JsonSerializer.Serialize(new
            {
                projectRoot = input.ProjectRoot,
                outputPath = htmlPath,
                registryDir = input.RegistryDir,
                reportsDir = input.SnowConvertReportsDir,
                exclusionJsonPath = input.ExclusionJsonPath,
                dynamicSqlJsonPath = input.DynamicSqlJsonPath,
                wavesJsonPath = input.WavesJsonPath,
                antiPatternsJsonPath = input.AntiPatternsJsonPath,
                ssisJsonPath = input.SsisJsonPath,
                informaticaJsonPath = input.InformaticaJsonPath,
                informaticaSourceDir = input.InformaticaSourceDir,
                dataLineageJsonPath = input.DataLineageJsonPath,
                pluginVersion = input.PluginVersion,
            }, SerializeOptions);

            var step = _python.Invoke(requestJson);
            if (!step.Ok)
            {
                // The invoker's own error code and message pass through unchanged.
                return Result<AssessmentReportOutput>.Failure(step.Error!);
            }

            using var doc = JsonDocument.Parse(step.Data!);
            var root = doc.RootElement;
            // Only a boolean true counts as success. A non-boolean "success" makes GetBoolean
            // throw, and the outer catch turns that into ASM0028. Invalid JSON from Parse ends the
            // same way.
            if (root.TryGetProperty("success", out var successProp) && successProp.GetBoolean())
            {
                var output = root.TryGetProperty("output", out var outProp) ? outProp.GetString() : null;
                // The output path reported by Python wins. A missing or empty "output" falls back
                // to the locally resolved htmlPath.
                var resolvedOutput = string.IsNullOrEmpty(output) ? htmlPath : output;
                return Finish(resolvedOutput!, input);
            }

            // A reply without success=true is a failure. The Python "error" text is used when
            // present, otherwise a generic message.
            var error = root.TryGetProperty("error", out var eProp) ? eProp.GetString() : null;
            return Result<AssessmentReportOutput>.Failure(
                "ASM0028", string.IsNullOrWhiteSpace(error) ? "Report generation failed." : error!);
        }
        catch (Exception ex)
        {
            // Catches anything thrown above, including JSON parsing and the path helpers, and
            // reports it as ASM0028 rather than propagating.
            _logger.LogError(ex, "Assessment report generation failed.");
            return Result<AssessmentReportOutput>.Failure("ASM0028", "Assessment report generation failed: " + ex.Message);
        }
    }

    private Result<AssessmentReportOutput> Finish(string htmlPath, AssessmentReportInput input)
    {
        if (input.SkipPdf)
        {
            // With SkipPdf set, PdfSkippedReason stays null and no PDF is attempted.
            return HtmlOnly(htmlPath, pdfSkippedReason: null);
        }

        // Prefer the print variant of the HTML when it has been generated.
        var htmlForPdf = AssessmentReportPaths.ToPrintHtmlPath(htmlPath);
        // The PDF is rendered from the print variant when that file exists, but all returned and
        // recorded paths still refer to the main HTML.
        var htmlSource = _fileSystem.FileExists(htmlForPdf) ? htmlForPdf : htmlPath;

        var skipReason = _pdf.SkipReason(htmlSource);
        if (!string.IsNullOrEmpty(skipReason))
        {
            // A platform without a compatible PDF renderer is an expected environment, not an
            // error. Ship the HTML report and say why the PDF is missing.
            _logger.LogWarning("Skipping assessment report PDF: {Reason}", skipReason);
            return HtmlOnly(htmlPath, skipReason);
        }

        var pdfPath = AssessmentReportPaths.ToPdfPath(htmlPath);
        Result<string> exported;
        try
        {
            exported = _pdf.Export(htmlSource, pdfPath, input.PdfTimeout);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Assessment report PDF export threw.");
            // A thrown export is converted into the same ASM0047 failure shape as a returned one,
            // so the failure completion below is still recorded.
            exported = Result<string>.Failure("ASM0047", ex.Message);
        }

        if (!exported.Ok)
        {
            // The run fails, and the HTML stays on disk. The failure completion is deferred
            // until the command publishes it.
            var code = exported.Error?.Code ?? "ASM0047";
            // Details is preferred over Message for the text shown. For example, a failure with
            // only Message "timed out" gives "HTML report was written to X, but the PDF was not.
            // timed out".
            var detail = exported.Error?.Details ?? exported.Error?.Message ?? "PDF generation failed.";
            _logger.LogError("Assessment report PDF generation failed: {Detail}", detail);
            var message = "HTML report was written to " + htmlPath
                          + ", but the PDF was not. "
                          + detail;
            // Ok is false, so PublishResult writes this marker whatever the command's own outcome.
            _pendingCompletion = new ReportCompletion(false, htmlPath, null, code, message);
            return Result<AssessmentReportOutput>.Failure(
                code,
                message);
        }

        // PdfPath comes from the path the exporter returns, not the pdfPath computed above.
        return HtmlOnly(htmlPath, pdfSkippedReason: null, pdfPath: exported.Data);
    }

    private Result<AssessmentReportOutput> HtmlOnly(string htmlPath, string? pdfSkippedReason, string? pdfPath = null)
    {
        // Deferred: the command publishes the completion after its handler returns.
        _pendingCompletion = new ReportCompletion(true, htmlPath, pdfPath, null, null);
        // Records a successful completion before returning. This covers the skipped-PDF,
        // unavailable-PDF and exported-PDF cases alike.
        return Result<AssessmentReportOutput>.Success(new AssessmentReportOutput
        {
            HtmlPath = htmlPath,
            PdfPath = pdfPath,
            PdfSkippedReason = pdfSkippedReason,
        });
    }

    /// <summary>
    /// Shared by the request and the completion marker. For the marker, a success completion
    /// serializes as {"ok":true,"htmlPath":...,"pdfPath":...}, with the null errorCode and error
    /// omitted.
    /// </summary>
    private static readonly JsonSerializerOptions SerializeOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    };

    /// <summary>
    /// Called by the command once its action returns. A successful completion is written only
    /// if the command itself succeeded; a failure completion is always written.
    /// </summary>
    public void PublishResult(bool commandSucceeded)
    {
        var completion = _pendingCompletion;
        // Taking and clearing the field first means a second PublishResult call writes nothing.
        _pendingCompletion = null;
        if (completion is null)
        {
            return;
        }
        // A successful report is not marked complete when the command failed afterwards. In that
        // case the pending completion is simply dropped.
        if (completion.Ok && !commandSucceeded)
        {
            return;
        }

        WriteCompletionMarker(completion);
    }

    private void WriteCompletionMarker(ReportCompletion completion)
    {
        // Both ways a completion is built set HtmlPath, so the marker path is always derived from
        // the report's HTML path.
        var resultPath = AssessmentReportPaths.ToResultPath(completion.HtmlPath!);
        try
        {
            // A write failure is only logged, so PublishResult never throws because of the marker.
            _fileSystem.WriteAllText(resultPath, JsonSerializer.Serialize(completion, SerializeOptions));
        }
        catch (Exception ex)
        {
            // Best effort.
            _logger.LogWarning(ex, "Unable to write assessment report result file '{Path}'.", resultPath);
        }
    }
}
