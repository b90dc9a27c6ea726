/*
 * Runs object exclusion analysis for a project and records per-candidate findings in the registry.
 * It then saves a timestamped JSON report under artifacts/assessment and finally writes the
 * analysis through the result writer. The registry write is best effort: its outcome only chooses
 * the ExclusionDetailLocation passed to Save. A registry failure therefore yields a warning rather
 * than a failed command. A failed analysis or a failed save stops the command before the analysis
 * is written.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Assessment.Models;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Assessment.Services.ObjectExclusion;
using Snowflake.SnowConvert.Assessment.Models.ObjectExclusion;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.ObjectExclusion
{
    /// <summary>
    /// Command that analyzes objects for exclusion decisions.
    /// </summary>
    public sealed class ObjectExclusionCommand(
        CommandDependencies dependencies,
        IObjectExclusionService service,
        ISimpleResultWriter<ObjectExclusionResult> writer)
        : AssessmentCommandBase<ObjectExclusionSettings>(dependencies)
    {
        private readonly IObjectExclusionService _service = service ?? throw new ArgumentNullException(nameof(service));
        private readonly ISimpleResultWriter<ObjectExclusionResult> _writer = writer ?? throw new ArgumentNullException(nameof(writer));

        protected override string CommandName => "object-exclusion";

        protected override bool RequiresProject => true;

        protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;

        protected override bool SupportsOfflineMode => true;

        protected override bool HandleOfflineMode()
        {
            return true;
        }

        protected override Task<Result> ExecuteCommandAsync(
            CommandContext context,
            ObjectExclusionSettings settings,
            CancellationToken cancellationToken)
        {
            var projectDir = ProjectRoot;

            Console.MarkupLine(ConsoleFormatters.Bold("Starting object exclusion analysis..."));
            Console.Spacing();

            // An analysis failure returns before the console shows anything beyond the start
            // banner.
            var result = _service.Analyze(projectDir);
            if (!result.TryRead(out var value, out var error))
            {
                return Task.FromResult(Result.Failure(error));
            }

            // Write per-candidate findings to the registry. If that fails,
            // fall back to embedding detail in the JSON for this run.
            var detailLocation = ExclusionDetailLocation.Json;
            // Runs after a successful analysis and before Save, because Save needs to know where
            // the detail ended up.
            var registryWriteResult = _service.WriteFindingsToRegistry(value, projectDir);
            if (registryWriteResult.Ok)
            {
                detailLocation = ExclusionDetailLocation.Registry;
            }
            else
            {
                // Error?.Message prints an empty message rather than throwing when a failed result
                // carries no error object.
                Console.Warning($"Could not write findings to the registry: {registryWriteResult.Error?.Message}. The JSON report will include full per-category detail as a fallback.");
            }

            var outputDir = Path.Combine(projectDir, "artifacts", "assessment");
            // Local time at one-second precision, so two runs within the same second produce the
            // same file name.
            var timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
            var jsonPath = Path.Combine(outputDir, $"object_exclusion_analysis_{timestamp}.json");

            // On failure, saveResult is returned as is, so its own error reaches the caller and
            // neither the output path nor the results are printed.
            var saveResult = _service.Save(value, jsonPath, detailLocation);
            if (!saveResult.Ok)
            {
                return Task.FromResult(saveResult);
            }

            Console.DimLine($"Output: {jsonPath}");
            // The writer receives the in-memory analysis, not the saved JSON.
            _writer.WriteResults(value);

            Console.Success("Analysis complete!");
            return Task.FromResult(Result.Success());
        }
    }
}
