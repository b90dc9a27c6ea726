/*
 * Generates the ETL catalog for the current project and prints its path. The path goes through a
 * result writer, wrapped in EtlGenerateOutput. The service receives the project root and the
 * optional review mode, which EtlGenerateSettings.Validate has already checked. A failed
 * generation becomes a failure Result and nothing is written.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Assessment.Services.Etl;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Etl;

/// <summary>
/// Prints the catalog path that consolidates every detected SSIS or Informatica package and workflow.
/// </summary>
public sealed class EtlGenerateCommand(
    CommandDependencies dependencies,
    IEtlGenerateService service,
    ISimpleResultWriter<EtlGenerateOutput> writer) : AssessmentCommandBase<EtlGenerateSettings>(dependencies)
{
    private readonly IEtlGenerateService _service = service ?? throw new ArgumentNullException(nameof(service));
    private readonly ISimpleResultWriter<EtlGenerateOutput> _writer = writer ?? throw new ArgumentNullException(nameof(writer));

    protected override string CommandName => "generate";

    /// <summary>
    /// These overrides only report values to the base command: a project is required, Snowflake
    /// resolution is MetadataPreferred, and offline mode is supported.
    /// </summary>
    protected override bool RequiresProject => true;

    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;

    protected override bool SupportsOfflineMode => true;

    protected override bool HandleOfflineMode() => true;

    /// <summary>
    /// The work is synchronous, so completed tasks are returned through Task.FromResult and the
    /// cancellation token is never read.
    /// </summary>
    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        EtlGenerateSettings settings,
        CancellationToken cancellationToken)
    {
        // ReviewMode is null when --review-mode is omitted and is passed on as null.
        var result = _service.Generate(ProjectRoot, settings.ReviewMode);
        if (!result.Ok)
        {
            return Task.FromResult(Result.Failure(result.Error));
        }

        // result.Data is the catalog path; the wrapper makes the writer emit it as the Path
        // property.
        _writer.WriteResults(new EtlGenerateOutput(result.Data));
        return Task.FromResult(Result.Success());
    }
}
