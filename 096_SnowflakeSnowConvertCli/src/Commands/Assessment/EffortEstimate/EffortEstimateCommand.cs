/*
 * Runs the "effort-estimate" assessment. It builds an EffortEstimateInput from the project root,
 * the project's source dialect and the current UTC time, prints a start banner, and calls
 * IEffortEstimateService.Generate. A failed result is returned with the service's error unchanged.
 * On success the output path is printed, followed by a success message. The result is wrapped in a
 * completed Task because the call itself is synchronous.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Assessment.Services.EffortEstimate;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.EffortEstimate
{
    public sealed class EffortEstimateCommand : AssessmentCommandBase<EffortEstimateSettings>
    {
        private readonly IEffortEstimateService _service;

        protected override string CommandName => "effort-estimate";

        protected override bool RequiresProject => true;

        protected override SnowflakeResolutionPolicy SnowflakePolicy
            => SnowflakeResolutionPolicy.MetadataPreferred;

        protected override bool SupportsOfflineMode => true;

        protected override bool HandleOfflineMode() => true;

        /// <summary>
        /// Limits the command to DatabaseCapabilities.EffortEstimateDialects, paired with the error
        /// code in UnsupportedLanguageError below.
        /// </summary>
        protected override IReadOnlySet<SourceDialect> SupportedLanguages
            => DatabaseCapabilities.EffortEstimateDialects;

        protected override string UnsupportedLanguageError => "ASM0031";

        public EffortEstimateCommand(CommandDependencies dependencies, IEffortEstimateService service)
            : base(dependencies)
        {
            _service = service ?? throw new System.ArgumentNullException(nameof(service));
        }

        protected override Task<Result> ExecuteCommandAsync(CommandContext context, EffortEstimateSettings settings, CancellationToken cancellationToken)
        {
            // SourceDialect comes from the inherited ProjectMetadata, so the project metadata has
            // to be loaded before this method runs.
            var input = new EffortEstimateInput
            {
                ProjectRoot = this.ProjectRoot,
                SourceDialect = this.ProjectMetadata.SourceDialect,
                GeneratedAtUtc = System.DateTime.UtcNow,
            };

            this.Console.MarkupLine(ConsoleFormatters.Bold("Starting effort estimate analysis..."));
            this.Console.Spacing();

            var result = _service.Generate(input);
            // TryRead splits the result: on failure only the error is passed back, and nothing
            // after the banner is printed.
            if (!result.TryRead(out var outputPath, out var error))
            {
                return Task.FromResult(Result.Failure(error));
            }

            this.Console.DimLine($"Output: {outputPath}");
            this.Console.Success("Analysis complete!");

            return Task.FromResult(Result.Success());
        }
    }

    public sealed class EffortEstimateSettings : CommandSettings
    {
    }
}
