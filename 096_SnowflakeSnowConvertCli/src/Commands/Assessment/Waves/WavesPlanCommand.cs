/*
 * Plans migration waves. After the project root check it builds a WavePlanRequest from the ordered
 * use-case and object ids, the pending wave size and the project's source dialect. The planning
 * service returns the plan artifact, an effort estimate and the paths of both. Estimated hours are
 * matched to waves by wave number and folded into one list of wave rows, which feeds both the JSON
 * payload and the console lines.
 */
using Spectre.Console;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Assessment.Services.Waves;
using Snowflake.SnowConvert.Cli.Commands;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>
/// Implements <c>scai assessment waves plan</c>: lays an ordered migration plan
/// out as its own artifact, with an effort estimate saved alongside it.
/// </summary>
public sealed class WavesPlanCommand : AssessmentCommandBase<WavesPlanSettings>
{
    private readonly IWavePlanningService _service;

    /// <inheritdoc />
    protected override string CommandName => "plan";

    /// <inheritdoc />
    protected override bool RequiresProject => true;

    /// <inheritdoc />
    protected override SnowflakeResolutionPolicy SnowflakePolicy =>
        SnowflakeResolutionPolicy.MetadataPreferred;

    /// <inheritdoc />
    protected override bool SupportsOfflineMode => true;

    /// <inheritdoc />
    protected override bool HandleOfflineMode() => true;

    /// <summary>
    /// Creates the command with its resolved dependencies and planning service.
    /// </summary>
    public WavesPlanCommand(CommandDependencies dependencies, IWavePlanningService service)
        : base(dependencies)
    {
        _service = service ?? throw new ArgumentNullException(nameof(service));
    }

    /// <inheritdoc />
    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        WavesPlanSettings settings,
        CancellationToken cancellationToken)
    {
        if (!WavesCommandRoot.Require(ProjectRoot).TryRead(out var projectRoot, out var error)) return Task.FromResult(Result.Failure(error));

        // If ProjectMetadata is null, SourceDialect is sent as null. The id arrays are passed in
        // the order given on the command line.
        var request = new Snowflake.SnowConvert.Assessment.Models.Waves.Planning.WavePlanRequest
        {
            ProjectRoot = projectRoot,
            UseCaseIds = settings.UseCaseIds,
            ObjectIds = settings.ObjectIds,
            PendingWaveSize = settings.WaveSize,
            SourceDialect = ProjectMetadata?.SourceDialect,
            GeneratedAtUtc = DateTime.UtcNow,
        };
        if (!_service.Plan(request).TryRead(out var outcome, out var failure)) return Task.FromResult(Result.Failure(failure));
        var artifact = outcome.Artifact;

        // Use-case and pending-wave estimates are merged into one lookup keyed by wave number, and
        // ToDictionary throws if two entries share a number. Values are cast to double? so that a
        // wave with no estimate looks up as null rather than 0.
        var hours = outcome.Effort.UseCases.Concat(outcome.Effort.PendingWaves)
            .ToDictionary(priced => priced.WaveNumber, priced => (double?)priced.TotalEstimatedHours);
        var waves = artifact.Waves.Select(wave => new
        {
            wave.WaveNumber, kind = wave.Seed.Kind, id = wave.Seed.Id, name = wave.Seed.Name,
            wave.ObjectCount, wave.PendingObjectCount, wave.RankCount,
            estimatedHours = hours.GetValueOrDefault(wave.WaveNumber),
        }).ToList();

        if (JsonEnvelope.IsActive)
        {
            WavesJsonOutput.WriteOrSet(JsonEnvelope, new
            {
                outputPath = outcome.OutputPath,
                effortPath = outcome.EffortPath,
                summary = artifact.Summary,
                waves,
            });
            return Task.FromResult(Result.Success());
        }

        Console.MarkupLine(ConsoleFormatters.Bold("Wave plan"));
        foreach (var wave in waves)
        {
            // Hours use "0.#", so 12.0 prints as "12 h" and 7.46 as "7.5 h". A wave without an
            // estimate gets no hours part.
            var estimate = wave.estimatedHours is { } value
                ? $", {value.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture)} h"
                : string.Empty;
            // Only waves that report a pending count show the "outside a use case" note.
            var pending = wave.PendingObjectCount is { } outside ? $" ({outside} outside a use case)" : string.Empty;
            Console.MarkupLine(Markup.Escape(
                $"  Wave {wave.WaveNumber}: {wave.name} — {wave.ObjectCount} objects{pending} in {wave.RankCount} dependency stage(s){estimate}"));
        }
        // The pending summary is printed only when the plan has at least one pending wave, and it
        // echoes the --wave-size value as the upper bound.
        if (artifact.Summary.PendingWaveCount > 0)
        {
            Console.DimLine(
                $"{artifact.Summary.PendingObjectCount} object(s) outside a use case in {artifact.Summary.PendingWaveCount} pending wave(s) of up to {settings.WaveSize}.");
        }
        Console.DimLine($"Output: {outcome.OutputPath}");
        Console.DimLine($"Effort: {outcome.EffortPath}");
        Console.Success("Waves planned.");
        return Task.FromResult(Result.Success());
    }
}
