/*
 * Proposes business use case candidates for the current project and reports how many were returned
 * and why others were skipped. After the project root is confirmed, the --max-downstream and
 * --limit settings go with the current UTC time to IUseCaseCandidatesService.Propose. A failure
 * from the root check or from the service becomes the command's failed result. A successful
 * outcome is written either to the JSON envelope as its output path and summary, or to the console
 * as two escaped summary lines, the output path and a success message.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;
using System;
using Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;
using Snowflake.SnowConvert.Assessment.Services.Waves;
using Snowflake.SnowConvert.Results;
using System.Threading;
using System.Threading.Tasks;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>
/// Command handler for scai assessment waves candidates.
/// </summary>
public sealed class WavesCandidatesCommand : AssessmentCommandBase<WavesCandidatesSettings>
{
    private readonly IUseCaseCandidatesService _service;

    protected override string CommandName => "candidates";
    protected override bool RequiresProject => true;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;
    protected override bool SupportsOfflineMode => true;
    protected override bool HandleOfflineMode() => true;

    public WavesCandidatesCommand(CommandDependencies dependencies, IUseCaseCandidatesService service)
        : base(dependencies)
    {
        _service = service ?? throw new ArgumentNullException(nameof(service));
    }

    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        WavesCandidatesSettings settings,
        CancellationToken cancellationToken)
    {
        if (!WavesCommandRoot.Require(ProjectRoot).TryRead(out var root, out var failure))
            return Task.FromResult(Result.Failure(failure));
        // MaxDownstream and Limit are passed exactly as parsed; this command does not clamp Limit
        // to the 500 named in its option help.
        var request = new UseCaseCandidatesRequest { ProjectRoot = root, MaxDownstream = settings.MaxDownstream, Limit = settings.Limit, GeneratedAtUtc = DateTime.UtcNow };
        if (!_service.Propose(request).TryRead(out var outcome, out var error))
            return Task.FromResult(Result.Failure(error));
        var summary = outcome.Artifact.Summary;
        // With JSON output active, all text lines below are skipped.
        if (JsonEnvelope.IsActive)
        {
            WavesJsonOutput.WriteOrSet(JsonEnvelope, new { outputPath = outcome.OutputPath, summary });
            return Task.FromResult(Result.Success());
        }
        Console.MarkupLine(ConsoleFormatters.Bold("Business use case candidates"));
        // ReturnedByTier holds only the tiers that occur; a missing tier counts zero.
        Console.MarkupLine(Markup.Escape($"{summary.Returned} of {summary.Considered} candidates: bi {summary.ReturnedByTier.GetValueOrDefault("bi")}, etl {summary.ReturnedByTier.GetValueOrDefault("etl")}, sql {summary.ReturnedByTier.GetValueOrDefault("sql")}."));
        // Example: Isolated 4, WithoutDependencies 2, Technical 1, Undeployable 0 and Grouped 3
        // print as "Skipped 4 isolated, 2 without dependencies, 1 technical and 0 undeployable end
        // points; merged 3 into related candidates."
        Console.MarkupLine(Markup.Escape($"Skipped {summary.Isolated} isolated, {summary.WithoutDependencies} without dependencies, {summary.Technical} technical and {summary.Undeployable} undeployable end points; merged {summary.Grouped} into related candidates."));
        Console.DimLine($"Output: {outcome.OutputPath}");
        Console.Success("Candidates ready.");
        return Task.FromResult(Result.Success());
    }
}
