/*
 * Registers an HTML summary report for an ETL assessment. When the resolved platform is
 * Informatica, the path goes to the Informatica service; for any other platform it goes to the
 * SSIS service. The command then prints the path the service reports back. The project root and
 * platform come in as Execute arguments, so this class only picks a service and turns its outcome
 * into a Result.
 */
using System;
using Snowflake.SnowConvert.Assessment.Services.Etl;
using Snowflake.SnowConvert.Assessment.Services.Informatica;
using Snowflake.SnowConvert.Assessment.Services.Ssis;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Etl;

/// <summary>
/// Registers an HTML summary report in the SSIS or Informatica assessment.
/// </summary>
public sealed class EtlAiSummaryCommand(
    CommandDependencies dependencies,
    IEtlPlatformResolver platforms,
    ISsisAssessmentService service,
    IInformaticaAssessmentService informatica)
    : EtlTrackingCommandBase<EtlAiSummarySettings>(dependencies, platforms)
{
    /// <summary>
    /// Null checks at construction make a missing dependency fail when the command is built, not
    /// when it first runs.
    /// </summary>
    private readonly ISsisAssessmentService _service = service
        ?? throw new ArgumentNullException(nameof(service));

    private readonly IInformaticaAssessmentService _informatica = informatica
        ?? throw new ArgumentNullException(nameof(informatica));

    protected override string CommandName => "ai-summary";

    protected override Result Execute(
        string projectRoot,
        EtlPlatform platform,
        EtlAiSummarySettings settings)
    {
        // Every platform value other than Informatica, SSIS included, takes the SSIS branch, and
        // HtmlPath is handed over unchanged.
        var result = platform == EtlPlatform.Informatica
            ? _informatica.SetAiSummary(projectRoot, settings.HtmlPath)
            : _service.SetAiSummary(projectRoot, settings.HtmlPath);

        if (!result.TryRead(out var path, out var error))
        {
            return Result.Failure(error);
        }

        // The printed path is the one the service returned, which may differ from the argument. It
        // is escaped so that brackets in a file name are not parsed as Spectre markup.
        Console.MarkupLine($"Updated summary.ai_summary: {Spectre.Console.Markup.Escape(path)}");
        return Result.Success();
    }
}
