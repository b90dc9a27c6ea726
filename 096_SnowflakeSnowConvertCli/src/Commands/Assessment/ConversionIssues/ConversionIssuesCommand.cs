/*
 * Runs the "conversion-issues" assessment. It fills a ConversionIssuesInput from the inherited
 * project root and metadata, the optional --updates path, the current UTC time and the engine
 * version reported by IVersionInfoProvider. It then passes the input to
 * IConversionIssuesService.Generate. A failed result is returned with the service's error; on
 * success the written file path is printed before a success message. The static DisplayName helper
 * turns the project's SourceDialect into the human-readable label stored in SourceLanguage.
 */
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Miberia.Common.Controller.Interfaces;
using Snowflake.SnowConvert.Assessment.Services.ConversionIssues;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.ConversionIssues
{
    public sealed class ConversionIssuesCommand : AssessmentCommandBase<ConversionIssuesSettings>
    {
        private readonly IConversionIssuesService _service;
        /// <summary>
        /// Queried on every run for SqlConversionCoreVersion, so the report records the engine
        /// version in use at generation time.
        /// </summary>
        private readonly IVersionInfoProvider _versionInfo;

        protected override string CommandName => "conversion-issues";

        protected override bool RequiresProject => true;

        protected override SnowflakeResolutionPolicy SnowflakePolicy
            => SnowflakeResolutionPolicy.MetadataPreferred;

        protected override bool SupportsOfflineMode => true;

        protected override bool HandleOfflineMode() => true;

        public ConversionIssuesCommand(
            CommandDependencies dependencies,
            IConversionIssuesService service,
            IVersionInfoProvider versionInfo)
            : base(dependencies)
        {
            _service = service ?? throw new System.ArgumentNullException(nameof(service));
            _versionInfo = versionInfo ?? throw new System.ArgumentNullException(nameof(versionInfo));
        }

        protected override Task<Result> ExecuteCommandAsync(
            CommandContext context,
            ConversionIssuesSettings settings,
            CancellationToken cancellationToken)
        {
            // Customer becomes an empty string when the project metadata has no name, so the input
            // never carries a null Customer.
            var input = new ConversionIssuesInput
            {
                ProjectRoot = ProjectRoot,
                Customer = ProjectMetadata.Name ?? string.Empty,
                SourceLanguage = DisplayName(ProjectMetadata.SourceDialect),
                GeneratedAtUtc = System.DateTime.UtcNow,
                UpdatesPath = settings.Updates,
                EngineVersion = _versionInfo.GetVersionInfo().SqlConversionCoreVersion,
                EtlTarget = ProjectMetadata.EtlTarget,
                EtlScriptingPlatforms = ProjectMetadata.EtlScriptingPlatforms,
            };
            var result = _service.Generate(input);
            // On failure the service's error is returned unchanged and no output line is printed.
            if (!result.TryRead(out var filePath, out var readError))
            {
                return Task.FromResult(Result.Failure(readError));
            }

            this.Console.DimLine($"Output: {filePath}");
            this.Console.Success("Analysis complete!");

            return Task.FromResult(Result.Success());
        }

        /// <summary>
        /// Maps four dialects to spaced or cased labels, for example SourceDialect.SqlServer
        /// becomes "SQL Server". Any other value falls through to ToString, so it appears under its
        /// enum member name.
        /// </summary>
        internal static string DisplayName(SourceDialect dialect) =>
            dialect switch
            {
                SourceDialect.SqlServer => "SQL Server",
                SourceDialect.AzureSynapse => "Azure Synapse",
                SourceDialect.BigQuery => "BigQuery",
                SourceDialect.Postgresql => "PostgreSQL",
                _ => dialect.ToString(),
            };
    }

    public sealed class ConversionIssuesSettings : CommandSettings
    {
        /// <summary>
        /// Optional; the property stays null when the option is omitted and is forwarded as
        /// UpdatesPath.
        /// </summary>
        [CommandOption("--updates <FILE>")]
        [Description("JSON array of problem descriptions and recommended fixes to merge into the Jira CSV.")]
        public string? Updates { get; set; }
    }
}
