/*
 * Finds the first pending item of an ETL assessment and writes it out. For the Informatica
 * platform that item is a workflow, sent through the workflow writer; for any other platform it is
 * an SSIS package, sent through the package writer. Each branch reads its service result with
 * TryRead and returns the error as a failure before writing, so output appears only on success.
 * Project root and platform arrive as Execute arguments.
 */
using System;
using Snowflake.SnowConvert.Assessment.Models.Informatica;
using Snowflake.SnowConvert.Assessment.Models.Ssis;
using Snowflake.SnowConvert.Assessment.Services.Etl;
using Snowflake.SnowConvert.Assessment.Services.Informatica;
using Snowflake.SnowConvert.Assessment.Services.Ssis;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Etl;

/// <summary>
/// Writes the first pending SSIS package or Informatica workflow.
/// </summary>
public sealed class EtlPendingCommand(
    CommandDependencies dependencies,
    IEtlPlatformResolver platforms,
    ISsisAssessmentService service,
    IInformaticaAssessmentService informatica,
    ISimpleResultWriter<SsisPackage> writer,
    ISimpleResultWriter<InformaticaWorkflow> informaticaWriter)
    : EtlTrackingCommandBase<EtlPendingSettings>(dependencies, platforms)
{
    private readonly ISsisAssessmentService _service = service ?? throw new ArgumentNullException(nameof(service));
    private readonly IInformaticaAssessmentService _informatica = informatica
        ?? throw new ArgumentNullException(nameof(informatica));
    private readonly ISimpleResultWriter<SsisPackage> _writer = writer ?? throw new ArgumentNullException(nameof(writer));
    private readonly ISimpleResultWriter<InformaticaWorkflow> _informaticaWriter = informaticaWriter
        ?? throw new ArgumentNullException(nameof(informaticaWriter));

    protected override string CommandName => "pending";

    protected override Result Execute(string projectRoot, EtlPlatform platform, EtlPendingSettings settings)
    {
        // Informatica is the only platform with its own branch; every other value falls through to
        // the SSIS path below.
        if (platform == EtlPlatform.Informatica)
        {
            var informaticaResult = _informatica.GetFirstPending(projectRoot);
            if (!informaticaResult.TryRead(out var workflow, out var informaticaError))
            {
                return Result.Failure(informaticaError);
            }

            // The early return keeps the SSIS lookup from running after an Informatica workflow
            // has been written.
            _informaticaWriter.WriteResults(workflow);
            return Result.Success();
        }

        // Both services are injected and null-checked, but each run calls only one of them.
        var result = _service.GetFirstPending(projectRoot);
        if (!result.TryRead(out var package, out var error))
        {
            return Result.Failure(error);
        }

        _writer.WriteResults(package);
        return Result.Success();
    }
}
