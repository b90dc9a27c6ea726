/*
 * Runs the "anti-patterns" assessment. It builds an AntiPatternsAnalysisInput from the inherited
 * ProjectRoot, the project's source dialect and the current UTC time, prints a start banner, and
 * hands the input to IAntiPatternsService.Generate. A failed service result becomes a failed
 * Result that carries the service's error unchanged. On success it prints the output path and a
 * success line. All the work is synchronous, and the outcome is wrapped in an already completed
 * Task.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Assessment.Services.AntiPatterns;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.AntiPatterns
{
    public sealed class AntiPatternsCommand : AssessmentCommandBase<AntiPatternsSettings>
    {
        /// <summary>
        /// Assessment service injected by the constructor; it is the only collaborator that
        /// produces the report.
        /// </summary>
        private readonly IAntiPatternsService _service;

        protected override string CommandName => "anti-patterns";

        protected override bool RequiresProject => true;

        protected override SnowflakeResolutionPolicy SnowflakePolicy
            => SnowflakeResolutionPolicy.MetadataPreferred;

        protected override bool SupportsOfflineMode => true;

        protected override bool HandleOfflineMode() => true;

        /// <summary>
        /// Limits the command to the dialects in DatabaseCapabilities.AntiPatternsDialects, paired
        /// with the error code in UnsupportedLanguageError below.
        /// </summary>
        protected override IReadOnlySet<SourceDialect> SupportedLanguages
            => DatabaseCapabilities.AntiPatternsDialects;

        protected override string UnsupportedLanguageError => "ASM0024";

        public AntiPatternsCommand(CommandDependencies dependencies, IAntiPatternsService service)
            : base(dependencies)
        {
            // Fails at construction on a null service, so ExecuteCommandAsync can call _service
            // without a null check.
            _service = service ?? throw new System.ArgumentNullException(nameof(service));
        }

        protected override Task<Result> ExecuteCommandAsync(
            CommandContext context,
            AntiPatternsSettings settings,
            CancellationToken cancellationToken)
        {
            // GeneratedAtUtc is taken once here, so the report carries the moment the input was
            // built rather than when generation ends.
            var input = new AntiPatternsAnalysisInput
            {
                ProjectRoot = this.ProjectRoot,
                SourceDialect = this.ProjectMetadata.SourceDialect,
                GeneratedAtUtc = System.DateTime.UtcNow,
            };

            this.Console.MarkupLine(ConsoleFormatters.Bold("Starting anti-patterns analysis..."));
            this.Console.Spacing();

            var result = _service.Generate(input);
            // TryRead yields either the output path or the error. On failure nothing after the
            // start banner is printed.
            if (!result.TryRead(out var outputPath, out var error))
            {
                return Task.FromResult(Result.Failure(error));
            }

            this.Console.DimLine($"Output: {outputPath}");
            this.Console.Success("Analysis complete!");

            return Task.FromResult(Result.Success());
        }
    }

    public sealed class AntiPatternsSettings : CommandSettings
    {
    }
}
