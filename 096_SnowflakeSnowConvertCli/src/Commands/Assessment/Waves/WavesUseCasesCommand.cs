/*
 * Rates business use cases for the current project's waves analysis. It reads the project root,
 * asks the rating service to rate with the current UTC time as the generation stamp, and then
 * reports the top entries. With JSON output active, the output path, status, summary and top
 * entries go to the JSON envelope and nothing else is printed. Otherwise a short markup summary is
 * written. A failure from the root check or the rating service ends the command with that error.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;
using Snowflake.SnowConvert.Assessment.Services.Waves;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

#nullable enable
namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>Rates the candidate business use cases from the waves analysis.</summary>
public sealed class WavesUseCasesCommand : AssessmentCommandBase<WavesUseCasesSettings>
{
    /// <summary>
    /// How many top use cases both output modes report. Take returns fewer when fewer exist.
    /// </summary>
    private const int Shown = 3;

    private readonly IUseCasesRatingService _service;

    public WavesUseCasesCommand(CommandDependencies dependencies, IUseCasesRatingService service)
        : base(dependencies)
    {
        _service = service ?? throw new ArgumentNullException(nameof(service));
    }

    protected override string CommandName => "use-cases";

    protected override bool RequiresProject => true;

    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;

    protected override bool SupportsOfflineMode => true;

    protected override bool HandleOfflineMode() => true;

    protected override Task<Result> ExecuteCommandAsync(CommandContext context, WavesUseCasesSettings settings, CancellationToken cancellationToken)
    {
        // The root is read through WavesCommandRoot.Require, and its error is returned unchanged.
        if (!WavesCommandRoot.Require(ProjectRoot).TryRead(out var root, out var rootError))
        {
            return Task.FromResult(Result.Failure(rootError));
        }

        var request = new UseCasesRatingRequest { ProjectRoot = root, GeneratedAtUtc = DateTime.UtcNow };
        if (!_service.Rate(request).TryRead(out var outcome, out var error))
        {
            return Task.FromResult(Result.Failure(error));
        }

        var artifact = outcome.Artifact;
        // Keeps the service's order and projects only the fields both outputs need. ToList
        // evaluates the projection once for either path.
        var top = artifact.UseCases.Take(Shown).Select(useCase => new
        {
            useCase.Rank,
            useCase.Id,
            useCase.Name,
            useCase.Metrics.ObjectCount,
            useCase.Confidence,
        }).ToList();

        // Returns early so no console text is mixed into the JSON output.
        if (JsonEnvelope.IsActive)
        {
            WavesJsonOutput.WriteOrSet(JsonEnvelope, new
            {
                outputPath = outcome.OutputPath,
                analysisStatus = artifact.Status,
                summary = artifact.Summary,
                topUseCases = top,
            });
            return Task.FromResult(Result.Success());
        }

        Console.MarkupLine(ConsoleFormatters.Bold("Business use cases"));
        // Escaped because names and ids may contain brackets that Spectre would parse as markup.
        Console.MarkupLine(Markup.Escape($"{artifact.Summary.Rated} rated, {artifact.Summary.Undeployable} undeployable."));
        foreach (var useCase in top)
        {
            Console.MarkupLine(Markup.Escape($"  {useCase.Rank}. {useCase.Name} ({useCase.Id}) — {useCase.ObjectCount} objects, {useCase.Confidence} confidence"));
        }
        Console.DimLine("Output: " + outcome.OutputPath);
        Console.Success("Use cases rated.");

        return Task.FromResult(Result.Success());
    }
}
