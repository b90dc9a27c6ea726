/*
 * Extracts Power BI assessment inputs for the project through the extraction service. It then
 * summarises the per-report statuses on the console and logs each problem report. Only three
 * statuses are counted, so a report with any other status appears in none of the totals. The
 * summary is shown as a warning when any report was rejected or unsupported. Each such report is
 * logged with its sanitised source path, status, error code and joined error texts.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Models.PowerBi;
using Snowflake.SnowConvert.Assessment.Services.PowerBi;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.PowerBi
{
    /// <summary>
    /// Extracts Power BI user assessment inputs into the project metadata store.
    /// </summary>
    public sealed class PowerBiExtractCommand(
        CommandDependencies dependencies,
        IPowerBiExtractionService service) : AssessmentCommandBase<PowerBiExtractSettings>(dependencies)
    {
        private readonly IPowerBiExtractionService _service = service
            ?? throw new ArgumentNullException(nameof(service));

        protected override string CommandName => "extract";

        protected override bool RequiresProject => true;

        protected override SnowflakeResolutionPolicy SnowflakePolicy =>
            SnowflakeResolutionPolicy.MetadataPreferred;

        protected override bool SupportsOfflineMode => true;

        protected override bool HandleOfflineMode() => true;

        protected override Task<Result> ExecuteCommandAsync(
            CommandContext context,
            PowerBiExtractSettings settings,
            CancellationToken cancellationToken)
        {
            Console.MarkupLine(ConsoleFormatters.Bold("Extracting Power BI assessment inputs..."));
            Console.Spacing();

            // As in the enrich command, the UTC timestamp is captured here and handed to the
            // service.
            var result = _service.Extract(new PowerBiExtractionInput
            {
                ProjectRoot = ProjectRoot,
                GeneratedAtUtc = DateTime.UtcNow,
            });
            if (!result.TryRead(out var output, out var error))
            {
                return Task.FromResult(Result.Failure(error));
            }

            // Each count is a separate pass over Reports. Error is shown as Rejected, so three
            // extracted, one error and none unsupported prints "Extracted: 3; Rejected: 1;
            // Unsupported: 0".
            var extracted = output.Artifact.Reports.Count(report =>
                report.Status == PowerBiExtractionStatus.Extracted);
            var rejected = output.Artifact.Reports.Count(report =>
                report.Status == PowerBiExtractionStatus.Error);
            var unsupported = output.Artifact.Reports.Count(report =>
                report.Status == PowerBiExtractionStatus.Unsupported);

            var summary = $"Extracted: {extracted}; Rejected: {rejected}; Unsupported: {unsupported}";
            // A warning only changes how the line is shown; the command still returns success.
            if (rejected > 0 || unsupported > 0)
            {
                Console.Warning(summary);
            }
            else
            {
                Console.DimLine(summary);
            }

            // Filters on the same two statuses as the warning condition, so every warning summary
            // is followed by one log entry per counted problem report.
            foreach (var input in output.Artifact.Reports.Where(report =>
                report.Status is PowerBiExtractionStatus.Error or PowerBiExtractionStatus.Unsupported))
            {
                // A null ErrorCode is logged as "none". Errors are joined with "; ", so ["a", "b"]
                // becomes "a; b", and the joined text and source path are sanitised before
                // logging.
                Logger.LogWarning(
                    "Power BI input {SourcePath} completed with {Status} ({ErrorCode}): {Details}",
                    PowerBiDiagnosticText.Sanitize(input.SourcePath),
                    input.Status,
                    input.ErrorCode ?? "none",
                    PowerBiDiagnosticText.Sanitize(string.Join("; ", input.Errors)));
            }

            Console.DimLine($"Output: {output.OutputPath}");
            Console.Success("Extraction complete!");
            return Task.FromResult(Result.Success());
        }
    }
}
