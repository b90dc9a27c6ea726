/*
 * Runs the assessment report. The command-line settings are copied into one input record, together
 * with the project root, the plugin version and the current UTC time, and handed to the report
 * service. When the report succeeds, a conversion reports archive is built for the same project
 * root. A report failure ends the command with that error, but an archive failure only logs a
 * warning. The HTML path, PDF path and PDF skip reason go to the JSON envelope and the console,
 * and the final exit code is passed back to the service.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Services.Report;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Report;

/// <summary>
/// Generates the unified HTML/PDF assessment report by invoking
/// <see cref="IAssessmentReportService"/>.
/// </summary>
public sealed class AssessmentReportCommand(
    CommandDependencies dependencies,
    IAssessmentReportService service,
    IConversionReportsArchive conversionReportsArchive) : AssessmentCommandBase<AssessmentReportSettings>(dependencies)
{
    /// <summary>
    /// Null dependencies fail at construction instead of at first use.
    /// </summary>
    private readonly IAssessmentReportService _service = service ?? throw new ArgumentNullException(nameof(service));
    private readonly IConversionReportsArchive _conversionReportsArchive = conversionReportsArchive ?? throw new ArgumentNullException(nameof(conversionReportsArchive));
    /// <summary>
    /// Read once here, so every report this instance builds carries the same plugin version.
    /// </summary>
    private readonly string _pluginVersion = dependencies.GlobalOptions.PluginVersion;

    /// <summary>
    /// Display name of the report command.
    /// </summary>
    protected override string CommandName => "report";

    /// <summary>
    /// The report command requires an initialized project before the shared
    /// command machinery executes it.
    /// </summary>
    protected override bool RequiresProject => true;

    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;

    protected override bool SupportsOfflineMode => true;

    protected override bool HandleOfflineMode()
    {
        return true;
    }

    /// <summary>
    /// A blank or whitespace-only directory is turned into null, so empty text is never passed on
    /// as a start directory.
    /// </summary>
    protected override string? GetProjectLookupStartDirectory(AssessmentReportSettings settings)
    {
        return !string.IsNullOrWhiteSpace(settings.ProjectDirectory) ? settings.ProjectDirectory : null;
    }

    /// <inheritdoc />
    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        AssessmentReportSettings settings,
        CancellationToken cancellationToken)
    {
        // NoPdf becomes SkipPdf. A PdfTimeoutMinutes of 5 becomes a five-minute TimeSpan, and when
        // the option is absent the exporter's default timeout is used instead.
        var input = new AssessmentReportInput
        {
            ProjectRoot = ProjectRoot,
            OutputPath = settings.OutputPath,
            RegistryDir = settings.RegistryDir,
            SnowConvertReportsDir = settings.SnowConvertReportsDir,
            ExclusionJsonPath = settings.ExclusionJsonPath,
            DynamicSqlJsonPath = settings.DynamicSqlJsonPath,
            WavesJsonPath = settings.WavesJsonPath,
            AntiPatternsJsonPath = settings.AntiPatternsJsonPath,
            SsisJsonPath = settings.SsisJsonPath,
            InformaticaJsonPath = settings.InformaticaJsonPath,
            InformaticaSourceDir = settings.InformaticaSourceDir,
            DataLineageJsonPath = settings.DataLineageJsonPath,
            PluginVersion = _pluginVersion,
            GeneratedAtUtc = DateTime.UtcNow,
            SkipPdf = settings.NoPdf,
            PdfTimeout = settings.PdfTimeoutMinutes is { } m ? TimeSpan.FromMinutes(m) : HeadlessBrowserPdfExporter.DefaultTimeout
        };

        Console.MarkupLine(ConsoleFormatters.Bold("Generating assessment report..."));
        Console.Spacing();

        // On failure the error is returned as is, before any archive is created or any envelope
        // result is set.
        if (!_service.Generate(input).TryRead(out var output, out var error))
        {
            return Task.FromResult(Result.Failure(error));
        }

        // Runs only after a successful report, and its failure does not change the command's
        // result.
        var archiveResult = _conversionReportsArchive.Create(ProjectRoot);
        if (!archiveResult.Ok)
        {
            Logger.LogWarning(
                "Assessment report succeeded, but the conversion reports archive could not be created: {Error}",
                archiveResult.Error?.Message);
        }

        var htmlPath = output.HtmlPath;
        JsonEnvelope.SetResult(new { HtmlPath = htmlPath, output.PdfPath, output.PdfSkippedReason });

        Console.DimLine($"Output: {htmlPath}");
        // A PDF path takes precedence over a skip reason, and when both are empty neither line is
        // printed.
        if (!string.IsNullOrEmpty(output.PdfPath))
        {
            Console.DimLine($"PDF: {output.PdfPath}");
        }
        else if (!string.IsNullOrEmpty(output.PdfSkippedReason))
        {
            Console.Warning($"PDF skipped: {output.PdfSkippedReason}");
        }

        Console.Success("Report generated!");

        return Task.FromResult(Result.Success());
    }

    protected override void OnCommandFinished(int exitCode)
    {
        // An exit code of 0 is reported as success, and any other code as failure.
        _service.PublishResult(exitCode == 0);
    }
}
