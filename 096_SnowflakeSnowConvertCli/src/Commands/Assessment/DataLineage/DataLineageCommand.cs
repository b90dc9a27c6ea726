/*
 * Runs the "data-lineage" assessment. It builds a DataLineageInput holding only the project root
 * and the current UTC time, prints a start banner, and calls IDataLineageService.Generate. A
 * failure is returned with the service's error. On success the OutputPath of the returned object
 * is printed, then a success message. The method runs synchronously and returns a completed Task.
 */
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Assessment.Services.DataLineage;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.DataLineage
{
    public sealed class DataLineageCommand : AssessmentCommandBase<DataLineageSettings>
    {
        private readonly IDataLineageService _service;

        protected override string CommandName => "data-lineage";

        protected override bool RequiresProject => true;

        protected override SnowflakeResolutionPolicy SnowflakePolicy
            => SnowflakeResolutionPolicy.MetadataPreferred;

        protected override bool SupportsOfflineMode => true;

        protected override bool HandleOfflineMode() => true;

        public DataLineageCommand(CommandDependencies dependencies, IDataLineageService service)
            : base(dependencies)
        {
            _service = service ?? throw new System.ArgumentNullException(nameof(service));
        }

        protected override Task<Result> ExecuteCommandAsync(CommandContext context, DataLineageSettings settings, CancellationToken cancellationToken)
        {
            // Unlike the other assessment inputs, this one carries no source dialect; the type is
            // fully qualified because only the services namespace is imported.
            var input = new Snowflake.SnowConvert.Assessment.Models.DataLineage.DataLineageInput
            {
                ProjectRoot = this.ProjectRoot,
                GeneratedAtUtc = System.DateTime.UtcNow,
            };

            this.Console.MarkupLine(ConsoleFormatters.Bold("Starting data lineage analysis..."));
            this.Console.Spacing();

            var result = _service.Generate(input);
            // Here the success value is an output object, not a bare string, so its OutputPath
            // property is what gets printed.
            if (!result.TryRead(out var output, out var error))
            {
                return Task.FromResult(Result.Failure(error));
            }

            this.Console.DimLine($"Output: {output.OutputPath}");
            this.Console.Success("Analysis complete!");

            return Task.FromResult(Result.Success());
        }
    }

    public sealed class DataLineageSettings : CommandSettings
    {
    }
}
