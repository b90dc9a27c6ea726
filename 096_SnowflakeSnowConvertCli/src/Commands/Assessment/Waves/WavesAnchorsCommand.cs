/*
 * Runs the business use case anchor scan for the current project and reports its summary. The
 * project root is checked first through WavesCommandRoot. A UseCaseAnchorsRequest stamped with the
 * current UTC time then goes to the injected IUseCaseAnchorsService. A failure from either step
 * becomes the command's result. On success the summary goes either to the JSON envelope or to the
 * console as text, not both.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;
using Snowflake.SnowConvert.Assessment.Services.Waves;
using Snowflake.SnowConvert.Results;
using System;
using System.Threading;
using System.Threading.Tasks;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>
/// Command handler for scai assessment waves anchors.
/// </summary>
public sealed class WavesAnchorsCommand : AssessmentCommandBase<WavesAnchorsSettings>
{
    private readonly IUseCaseAnchorsService _service;

    protected override string CommandName => "anchors";
    protected override bool RequiresProject => true;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;
    protected override bool SupportsOfflineMode => true;
    protected override bool HandleOfflineMode() => true;

    public WavesAnchorsCommand(CommandDependencies dependencies, IUseCaseAnchorsService service)
        : base(dependencies)
    {
        _service = service ?? throw new ArgumentNullException(nameof(service));
    }

    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        WavesAnchorsSettings settings,
        CancellationToken cancellationToken)
    {
        // A failure here stops the command before the service is called, so no scan runs without a
        // root.
        if (!WavesCommandRoot.Require(ProjectRoot).TryRead(out var root, out var failure))
            return Task.FromResult(Result.Failure(failure));
        var request = new UseCaseAnchorsRequest { ProjectRoot = root, GeneratedAtUtc = DateTime.UtcNow };
        if (!_service.Scan(request).TryRead(out var outcome, out var error))
            return Task.FromResult(Result.Failure(error));
        var summary = outcome.Artifact.Summary;
        // In JSON mode the command writes only the output path and the summary and skips every
        // console line below.
        if (JsonEnvelope.IsActive)
        {
            WavesJsonOutput.WriteOrSet(JsonEnvelope, new { outputPath = outcome.OutputPath, summary });
            return Task.FromResult(Result.Success());
        }
        // Each of the five reason keys below is read with the indexer, so the scan summary is
        // expected to contain all of them.
        var skipped = summary.Scan.SkippedByReason;
        Console.MarkupLine(ConsoleFormatters.Bold("Business use case anchors"));
        // Markup.Escape keeps brackets in the interpolated values from being parsed as Spectre
        // markup.
        Console.MarkupLine(Markup.Escape($"{summary.Scan.Anchors} anchors in {summary.Groups} groups reach {summary.ReachedObjects} of {summary.DeployableObjects} deployable objects; {summary.FoundationObjects} are shared foundation."));
        Console.MarkupLine(Markup.Escape($"Skipped {skipped["passThroughView"]} pass-through views, {skipped["dataOnly"]} with no process behind them, {skipped["jobWithoutExit"]} jobs with no exit, {skipped["readsOnlyMissing"]} that read only missing objects and {skipped["assessedCopy"]} assessed copies."));
        Console.DimLine($"Output: {outcome.OutputPath}");
        Console.Success("Anchors ready.");
        return Task.FromResult(Result.Success());
    }
}
