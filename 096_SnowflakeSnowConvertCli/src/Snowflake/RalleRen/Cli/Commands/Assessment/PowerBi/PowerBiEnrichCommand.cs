/*
 * Applies a Power BI dependency manifest to the project's code unit registry. A missing --manifest
 * is rejected up front with ASM0041. Otherwise the project root, manifest path and a UTC timestamp
 * go to the enrichment service. On success the command prints counts from the result summary and
 * the output path; a service failure is returned as a failure Result and nothing further is
 * printed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Assessment.Models.PowerBi;
using Snowflake.SnowConvert.Assessment.Services.PowerBi;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.PowerBi
{
    /// <summary>
    /// Applies a Power BI dependency manifest to the project code unit registry.
    /// </summary>
    public sealed class PowerBiEnrichCommand(
        CommandDependencies dependencies,
        IPowerBiEnrichmentService service) : AssessmentCommandBase<PowerBiEnrichSettings>(dependencies)
    {
        private readonly IPowerBiEnrichmentService _service = service
            ?? throw new ArgumentNullException(nameof(service));

        protected override string CommandName => "enrich";

        protected override bool RequiresProject => true;

        protected override SnowflakeResolutionPolicy SnowflakePolicy =>
            SnowflakeResolutionPolicy.MetadataPreferred;

        protected override bool SupportsOfflineMode => true;

        protected override bool HandleOfflineMode() => true;

        protected override Task<Result> ExecuteCommandAsync(
            CommandContext context,
            PowerBiEnrichSettings settings,
            CancellationToken cancellationToken)
        {
            // Whitespace-only values count as missing. The check runs before the banner, so a bad
            // call prints only the error.
            if (string.IsNullOrWhiteSpace(settings.ManifestPath))
            {
                return Task.FromResult(Result.Failure(
                    "ASM0041",
                    "Pass --manifest <file> with the Power BI dependency manifest to apply."));
            }

            Console.MarkupLine(ConsoleFormatters.Bold(
                "Enriching the code unit registry from Power BI..."));
            Console.Spacing();

            // The timestamp is taken once here in UTC and passed in, so the whole enrichment
            // shares one generation time.
            var result = _service.Enrich(new PowerBiEnrichmentInput
            {
                ProjectRoot = ProjectRoot,
                ManifestPath = settings.ManifestPath,
                GeneratedAtUtc = DateTime.UtcNow,
            });

            // The service result carries both the enrichment Result and the OutputPath; only its
            // error is used on failure.
            if (!result.TryRead(out var output, out var error))
            {
                return Task.FromResult(Result.Failure(error));
            }

            var summary = output.Result.Summary;
            // Formats one line, for example "Reports: 2 created, 1 updated; Missing objects: 0
            // created, 0 updated; Dependencies: 5 (0 on missing objects)".
            Console.DimLine(
                $"Reports: {summary.ReportUnitsCreated} created, {summary.ReportUnitsUpdated} updated; " +
                $"Missing objects: {summary.MissingUnitsCreated} created, {summary.MissingUnitsUpdated} updated; " +
                $"Dependencies: {summary.Dependencies} ({summary.DependenciesOnMissingObjects} on missing objects)");
            Console.DimLine($"Output: {output.OutputPath}");

            Console.Success("Enrichment complete!");
            return Task.FromResult(Result.Success());
        }
    }
}
