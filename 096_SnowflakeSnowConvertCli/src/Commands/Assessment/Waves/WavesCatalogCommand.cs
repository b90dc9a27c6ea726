/*
 * Builds the business use case catalog for the current project and reports its coverage. Once
 * WavesCommandRoot yields the root, a UseCaseCatalogRequest with the current UTC time goes to
 * IUseCaseCatalogService.Build. Its outcome carries two output paths and an artifact holding a
 * summary and estate counts. In JSON mode both paths, the summary and the counts go to the
 * envelope. Otherwise the console gets a coverage line, the left-out counts, an optional warning
 * about oversized use cases, both paths and a pointer to the use-cases command.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;
using Snowflake.SnowConvert.Assessment.Services.Waves;
using Snowflake.SnowConvert.Results;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>
/// Command handler for scai assessment waves catalog.
/// </summary>
public sealed class WavesCatalogCommand : AssessmentCommandBase<WavesCatalogSettings>
{
    private readonly IUseCaseCatalogService _service;

    protected override string CommandName => "catalog";
    protected override bool RequiresProject => true;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;
    protected override bool SupportsOfflineMode => true;
    protected override bool HandleOfflineMode() => true;

    public WavesCatalogCommand(CommandDependencies dependencies, IUseCaseCatalogService service)
        : base(dependencies)
    {
        _service = service ?? throw new ArgumentNullException(nameof(service));
    }

    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        WavesCatalogSettings settings,
        CancellationToken cancellationToken)
    {
        if (!WavesCommandRoot.Require(ProjectRoot).TryRead(out var root, out var failure))
            return Task.FromResult(Result.Failure(failure));
        var request = new UseCaseCatalogRequest { ProjectRoot = root, GeneratedAtUtc = DateTime.UtcNow };
        if (!_service.Build(request).TryRead(out var outcome, out var error))
            return Task.FromResult(Result.Failure(error));
        var summary = outcome.Artifact.Summary;
        if (JsonEnvelope.IsActive)
        {
            // outcome.Artifact.Estate.Counts appears in the anonymous object under the property
            // name Counts.
            WavesJsonOutput.WriteOrSet(JsonEnvelope, new { catalogPath = outcome.CatalogPath, businessUseCasesPath = outcome.BusinessUseCasesPath, summary, outcome.Artifact.Estate.Counts });
            return Task.FromResult(Result.Success());
        }
        Console.MarkupLine(ConsoleFormatters.Bold("Business use case catalog"));
        Console.MarkupLine(Markup.Escape($"{summary.UseCases} use cases: {summary.Evidenced} evidenced, {summary.Proposals} proposals to confirm, {summary.AiAnalysis} from AI analysis. They cover {summary.CoveredObjects} of {summary.DeployableObjects} deployable objects; {summary.SharedObjects} belong to more than one."));
        // Each estate count prints as value then key: counts {tables: 3, views: 2} give "Left out:
        // 3 tables, 2 views; …". An empty set leaves nothing between the colon and the semicolon.
        Console.MarkupLine(Markup.Escape($"Left out: {string.Join(", ", outcome.Artifact.Estate.Counts.Select(entry => $"{entry.Value} {entry.Key}"))}; {summary.UnplacedGroups} anchor groups not placed."));
        // The warning appears only when at least one use case exceeds OversizedAbove, and it lists
        // those entries joined by commas.
        if (summary.Oversized.Count > 0)
            Console.Warning($"{summary.Oversized.Count} use cases hold more than {summary.OversizedAbove} objects and likely join several outcomes; split them: {string.Join(", ", summary.Oversized)}.");
        Console.DimLine($"Output: {outcome.CatalogPath}");
        Console.DimLine($"Output: {outcome.BusinessUseCasesPath}");
        Console.Success("Catalog ready. Run 'scai assessment waves use-cases' to rate it.");
        return Task.FromResult(Result.Success());
    }
}
