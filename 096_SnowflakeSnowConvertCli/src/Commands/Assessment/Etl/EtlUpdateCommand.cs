/*
 * Records an analysis for one package or workflow. Once the base class has resolved the platform,
 * Execute builds an InformaticaUpdateRequest for EtlPlatform.Informatica, or an SsisUpdateRequest
 * for any other platform. Each request gets the same four settings: path, status, analysis text
 * and classification. It then sends the request to the matching service. A failed result is
 * returned with its error. On success, one "Updated:" line is printed with the path escaped for
 * Spectre markup.
 */
using System.ComponentModel;
using Snowflake.SnowConvert.Assessment.Services.Etl;
using Snowflake.SnowConvert.Assessment.Services.Informatica;
using Snowflake.SnowConvert.Assessment.Services.Ssis;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Etl
{
    /// <summary>
    /// Persist an AI analysis for one package (SSIS) or workflow
    /// (Informatica) and report the updated path.
    /// </summary>
    public sealed class EtlUpdateCommand : EtlTrackingCommandBase<EtlUpdateSettings>
    {
        private readonly ISsisAssessmentService _service;
        private readonly IInformaticaAssessmentService _informatica;

        protected override string CommandName => "update";

        public EtlUpdateCommand(
            CommandDependencies dependencies,
            IEtlPlatformResolver platforms,
            ISsisAssessmentService service,
            IInformaticaAssessmentService informatica)
            : base(dependencies, platforms)
        {
            _service = service ?? throw new System.ArgumentNullException(nameof(service));
            _informatica = informatica ?? throw new System.ArgumentNullException(nameof(informatica));
        }

        protected override Result Execute(
            string projectRoot,
            EtlPlatform platform,
            EtlUpdateSettings settings)
        {
            // The two request types have different path property names, WorkflowPath and
            // PackagePath, but receive the same settings values; no field is checked here.
            var result = platform == EtlPlatform.Informatica
                ? _informatica.UpdateWorkflowAnalysis(projectRoot, new InformaticaUpdateRequest
                {
                    WorkflowPath = settings.PackagePath,
                    Status = settings.AiStatus,
                    Analysis = settings.AiAnalysis,
                    Classification = settings.Classification,
                })
                : _service.UpdatePackageAnalysis(projectRoot, new SsisUpdateRequest
                {
                    PackagePath = settings.PackagePath,
                    Status = settings.AiStatus,
                    Analysis = settings.AiAnalysis,
                    Classification = settings.Classification,
                });
            // changedPath is the success value returned by either service; on failure no
            // "Updated:" line is printed.
            if (!result.TryRead(out var changedPath, out var error))
            {
                return Result.Failure(error);
            }

            // For Informatica the path the user typed is shown, and the service's returned value
            // is not used. For the other platform the path returned by the service is shown.
            var shown = platform == EtlPlatform.Informatica ? settings.PackagePath : changedPath;
            // Markup.Escape doubles square brackets, so a path such as "pkg[1].dtsx" is printed
            // literally instead of being parsed as Spectre markup.
            this.Console.MarkupLine("Updated: " + Spectre.Console.Markup.Escape(shown));
            return Result.Success();
        }
    }

    public sealed class EtlUpdateSettings : EtlTrackingSettings
    {
        /// <summary>
        /// First positional argument. It defaults to an empty string, so the request path is never
        /// null.
        /// </summary>
        [CommandArgument(0, "<package_path>")]
        [Description("Relative path of the package (SSIS) or workflow (Informatica) to update " +
            "(matches the path field in the assessment JSON)")]
        public string PackagePath { get; init; } = string.Empty;

        /// <summary>
        /// Null when the option is omitted, and forwarded as Status unchanged.
        /// </summary>
        [CommandOption("--ai-status <STATUS>")]
        [Description("New ai_analysis.status value (e.g. PENDING, DONE)")]
        public string? AiStatus { get; init; }

        /// <summary>
        /// Passed as Analysis unchanged; this command does no checks on the text itself.
        /// </summary>
        [CommandOption("--ai-analysis <TEXT>")]
        [Description("Analysis text. Validated when --ai-status DONE.")]
        public string? AiAnalysis { get; init; }

        /// <summary>
        /// Forwarded verbatim as Classification. The command does not check the value, so whether a
        /// bare 'Mixed' is accepted is left to the service.
        /// </summary>
        [CommandOption("--classification <CLS>")]
        [Description("Classification label (Ingestion, Data Transformation, Configuration & Control, Mixed). " +
                     "For Informatica, pass the full value 'Mixed: Ingestion + Transformation'; " +
                     "a bare 'Mixed' is refused")]
        public string? Classification { get; init; }
    }
}
