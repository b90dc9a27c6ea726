/*
 * Runs the cluster step: once a project root is confirmed, it sends a WaveClusterRequest built
 * from the settings to the coverage service. It then reports the binned artifact the service
 * returns, together with the path it was written to. With the JSON envelope active, a trimmed
 * projection of the summary, bins and plumbing goes to the envelope. Otherwise three console lines
 * summarize the counts.
 */
using Spectre.Console;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Assessment.Services.Waves;
using Snowflake.SnowConvert.Cli.Commands;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>
/// Implements <c>scai assessment waves cluster</c>: packs the unbinned meaningful
/// roots into business-use-case bins before a model drafts names and behavior.
/// </summary>
public sealed class WavesClusterCommand : AssessmentCommandBase<WavesClusterSettings>
{
    private readonly IWaveCoverageService _service;

    /// <inheritdoc />
    protected override string CommandName => "cluster";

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
    public WavesClusterCommand(CommandDependencies dependencies, IWaveCoverageService service)
        : base(dependencies)
    {
        _service = service ?? throw new ArgumentNullException(nameof(service));
    }

    /// <inheritdoc />
    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        WavesClusterSettings settings,
        CancellationToken cancellationToken)
    {
        // A null or whitespace ProjectRoot stops here with the ASM0011 failure, before any request
        // is built or timestamp taken.
        if (!WavesCommandRoot.Require(ProjectRoot).TryRead(out var projectRoot, out var error)) return Task.FromResult(Result.Failure(error));

        // MaxRoots and MaxCases go through as given. A blank or whitespace --use-cases value is
        // sent as null, the same as leaving the option out.
        var request = new Snowflake.SnowConvert.Assessment.Models.Waves.Coverage.WaveClusterRequest
        {
            ProjectRoot = projectRoot,
            MaxRoots = settings.MaxRoots,
            MaxCases = settings.MaxCases,
            UseCasesPath = string.IsNullOrWhiteSpace(settings.UseCases) ? null : settings.UseCases,
            GeneratedAtUtc = DateTime.UtcNow,
        };
        if (!_service.Cluster(request).TryRead(out var outcome, out var failure)) return Task.FromResult(Result.Failure(failure));
        var artifact = outcome.Artifact;
        var summary = artifact.Summary;

        // In this branch the envelope is active, so WriteOrSet takes its SetResult path and no
        // console lines are printed.
        if (JsonEnvelope.IsActive)
        {
            // Each bin is cut down to a few fields, with the object count lifted out of Metrics.
            // Plumbing is reduced to its root count and its per-reason breakdown.
            WavesJsonOutput.WriteOrSet(JsonEnvelope, new
            {
                outputPath = outcome.OutputPath,
                summary,
                bins = artifact.Bins.Select(bin => new
                {
                    bin.Id, bin.Label, bin.Mixed, bin.RootCount, bin.Metrics.ObjectCount, bin.NewObjects,
                    suggestedStatus = bin.SuggestedStatus,
                    suggestedConfidence = bin.SuggestedConfidence,
                }).ToList(),
                plumbing = new { roots = artifact.Plumbing.Roots, byReason = artifact.Plumbing.RootsByReason },
            });
            return Task.FromResult(Result.Success());
        }

        Console.MarkupLine(ConsoleFormatters.Bold("Business use case bins"));
        // Values are escaped so brackets in them are not read as markup. Suppose 480 of 500 roots
        // are binned into 3 bins, the cap is 600 and was raised, 15 are covered and 5 are
        // unbinned. It then prints "480 of 500 meaningful roots in 3 bins of at most 600 (raised
        // to fit); 15 already covered, 5 unbinned."
        Console.MarkupLine(Markup.Escape(
            $"{summary.Binned} of {summary.MeaningfulRoots} meaningful roots in {summary.BinCount} bins of at most {summary.MaxRootsPerBin}{(summary.BinSizeRaised ? " (raised to fit)" : string.Empty)}; {summary.AlreadyCovered} already covered, {summary.Unbinned} unbinned."));
        Console.MarkupLine(Markup.Escape(
            $"Projected coverage: {summary.Projected.Planned} of {summary.Projected.Objects} objects ({summary.Projected.Pct.ToString("P1", System.Globalization.CultureInfo.InvariantCulture)}); {artifact.Plumbing.Roots} plumbing roots left to the pending waves."));
        Console.DimLine($"Output: {outcome.OutputPath}");
        Console.Success("Bins ready.");
        return Task.FromResult(Result.Success());
    }
}
