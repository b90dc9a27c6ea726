/*
 * Runs workload insights analysis over one or more query-history files given with --input. The
 * inputs are validated first. They are then turned into absolute paths and sent to
 * IWorkloadInsightsService.Generate with the project root, the project's source dialect and the
 * current UTC time. On success, warnings from the result are printed one per line, followed by the
 * output path and a success message. A failed generation returns its error instead.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Assessment.Services.WorkloadInsights;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.WorkloadInsights
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Snowflake.SnowConvert.Databases.Abstractions;
    using Snowflake.SnowConvert.Cli.Console.Formatting;
    using Spectre.Console;

    /// <summary>
    /// Command handler for workload insights analysis.
    /// </summary>
    public sealed class WorkloadInsightsCommand : AssessmentCommandBase<WorkloadInsightsSettings>
    {
        private readonly IWorkloadInsightsService _service;

        protected override string CommandName => "workload-insights";
        protected override bool RequiresProject => true;
        protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;
        protected override bool SupportsOfflineMode => true;
        protected override bool HandleOfflineMode() => true;
        protected override IReadOnlySet<SourceDialect> SupportedLanguages => DatabaseCapabilities.WorkloadInsightsDialects;
        protected override string UnsupportedLanguageError => "ASM0034";

        public WorkloadInsightsCommand(CommandDependencies dependencies, IWorkloadInsightsService service)
            : base(dependencies)
        {
            _service = service ?? throw new ArgumentNullException(nameof(service));
        }

        protected override Task<Result> ExecuteCommandAsync(
            CommandContext context,
            WorkloadInsightsSettings settings,
            CancellationToken cancellationToken)
        {
            // An empty list or any blank entry fails with ASM0032 before any output is printed or
            // the service is called.
            if (settings.InputPaths.Length == 0 || settings.InputPaths.Any(string.IsNullOrWhiteSpace))
            {
                return Task.FromResult(Result.Failure(
                    "ASM0032",
                    "Pass --input <file> with at least one SQL Server .xel, Teradata .csv, or .csv extract from SYS_QUERY_HISTORY. Repeat the option to merge files."));
            }
            // Path.GetFullPath resolves relative inputs against the current working directory, so
            // the service receives absolute paths; for example, "trace.xel" run from /work becomes
            // /work/trace.xel.
            var request = new WorkloadInsightsInput
            {
                ProjectRoot = ProjectRoot,
                SourceDialect = ProjectMetadata.SourceDialect,
                GeneratedAtUtc = DateTime.UtcNow,
                InputPaths = settings.InputPaths.Select(Path.GetFullPath).ToArray()
            };

            // The start banner is printed before Generate runs, so it appears even when generation
            // then fails.
            Console.MarkupLine(ConsoleFormatters.Bold("Starting workload insights analysis..."));
            Console.Spacing(1);

            if (!_service.Generate(request).TryRead(out var output, out var error))
                return Task.FromResult(Result.Failure(error));
            // Warnings are shown only on success; a failed run returns its error without them.
            foreach (var warning in output.Warnings)
                Console.Warning(warning);
            Console.DimLine($"Output: {output.OutputPath}");
            Console.Success("Analysis complete!");
            return Task.FromResult(Result.Success());
        }
    }
}
