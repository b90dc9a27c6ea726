/*
 * Measures how far the drafted use cases cover the project. After the project root check it sends
 * a WaveCoverageRequest to the coverage service and reports the returned artifact. The workload
 * section is always reported; the draft section only when the artifact has one. With the JSON
 * envelope active, the output path, workload and draft go to the envelope instead of the console.
 */
using Spectre.Console;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Assessment.Services.Waves;
using Snowflake.SnowConvert.Cli.Commands;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>
/// Implements <c>scai assessment waves coverage</c>: measures how much of the
/// project the drafted use cases cover, and what the leftover is made of.
/// </summary>
public sealed class WavesCoverageCommand : AssessmentCommandBase<WavesCoverageSettings>
{
    private readonly IWaveCoverageService _service;

    /// <inheritdoc />
    protected override string CommandName => "coverage";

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
    /// Creates the command with its resolved dependencies and coverage service.
    /// </summary>
    public WavesCoverageCommand(CommandDependencies dependencies, IWaveCoverageService service)
        : base(dependencies)
    {
        _service = service ?? throw new ArgumentNullException(nameof(service));
    }

    /// <inheritdoc />
    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        WavesCoverageSettings settings,
        CancellationToken cancellationToken)
    {
        // A null or whitespace ProjectRoot fails here with ASM0011 before the service is called.
        if (!WavesCommandRoot.Require(ProjectRoot).TryRead(out var projectRoot, out var error)) return Task.FromResult(Result.Failure(error));

        // A blank --use-cases value is sent as null, the same as omitting the option.
        var request = new Snowflake.SnowConvert.Assessment.Models.Waves.Coverage.WaveCoverageRequest
        {
            ProjectRoot = projectRoot,
            UseCasesPath = string.IsNullOrWhiteSpace(settings.UseCases) ? null : settings.UseCases,
            GeneratedAtUtc = DateTime.UtcNow,
        };
        if (!_service.Measure(request).TryRead(out var outcome, out var failure)) return Task.FromResult(Result.Failure(failure));
        var artifact = outcome.Artifact;

        if (JsonEnvelope.IsActive)
        {
            // Workload and draft go out whole, unlike the console path, which prints only some of
            // their fields.
            WavesJsonOutput.WriteOrSet(JsonEnvelope, new
            {
                outputPath = outcome.OutputPath,
                workload = artifact.Workload,
                draft = artifact.Draft,
            });
            return Task.FromResult(Result.Success());
        }

        var workload = artifact.Workload;
        Console.MarkupLine(ConsoleFormatters.Bold("Business use case coverage"));
        Console.MarkupLine(Markup.Escape(
            $"{workload.Objects} objects, {workload.Roots} roots ({workload.FlowEnds} flow ends, {workload.IsolatedRoots} isolated), {workload.PlumbingRoots} plumbing, {workload.MeaningfulRoots} meaningful."));
        // The multiplier is the sum of seeds and members per use case. With 100 use cases, 5 seeds
        // and 20 members it reads "(100 use cases x 25)". The printed Slots value comes from the
        // artifact, not from this product.
        Console.MarkupLine(Markup.Escape(
            $"Slot ceiling {workload.Ceiling.Slots} ({workload.Ceiling.MaxUseCases} use cases x {workload.Ceiling.MaxSeeds + workload.Ceiling.MaxMembers}); mode: {workload.Mode}."));

        // The pattern both tests for null and binds draft, so all draft lines are skipped when no
        // draft was measured.
        if (artifact.Draft is { } draft)
        {
            Console.MarkupLine(Markup.Escape(
                $"Draft: {draft.UseCases} use cases plan {draft.Planned} of {workload.Objects} objects ({Percent(draft.Pct)}); {draft.Pending} pending, {Percent(draft.PendingPlumbingShare)} of them plumbing. Target {(draft.MeetsTarget ? "met" : "not met")}."));
            // Warns only when either count is above zero; the details stay in the output file,
            // whose path the warning names.
            if (draft.UnknownIds.Total > 0 || draft.ContractProblems.Total > 0)
            {
                Console.Warning($"{draft.UnknownIds.Total} unknown ids, {draft.ContractProblems.Total} contract problems; see {outcome.OutputPath}.");
            }
        }

        Console.DimLine($"Output: {outcome.OutputPath}");
        Console.Success("Coverage measured.");
        return Task.FromResult(Result.Success());
    }

    /// <summary>
    /// Formats a share with one decimal in the invariant culture, so 0.4567 prints as "45.7 %"
    /// whatever the machine locale.
    /// </summary>
    private static string Percent(double share) =>
        share.ToString("P1", System.Globalization.CultureInfo.InvariantCulture);
}
