/*
 * Prints the scan entry for one package or workflow path. The base class resolves the ETL platform
 * first. Execute then sends the path to IInformaticaAssessmentService.ScanWorkflow when the
 * platform is EtlPlatform.Informatica, and to ISsisAssessmentService.ScanPackage for any other
 * platform. Either call yields JSON text or an error. The text is wrapped in EtlSectionedText and
 * handed to the injected writer, and an error becomes a failed Result.
 */
using System.ComponentModel;
using Snowflake.SnowConvert.Assessment.Services.Etl;
using Snowflake.SnowConvert.Assessment.Services.Informatica;
using Snowflake.SnowConvert.Assessment.Services.Ssis;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Etl
{
    /// <summary>
    /// Print the scan entry of one package (SSIS) or workflow (Informatica),
    /// selected by its path.
    /// </summary>
    public sealed class EtlScanPackageCommand : EtlTrackingCommandBase<EtlScanPackageSettings>
    {
        private readonly ISsisAssessmentService _service;
        private readonly IInformaticaAssessmentService _informatica;
        /// <summary>
        /// One writer serves both platforms, because both scan calls return text that is wrapped in
        /// the same EtlSectionedText type.
        /// </summary>
        private readonly ISimpleResultWriter<EtlSectionedText> _writer;

        protected override string CommandName => "scan-package";

        public EtlScanPackageCommand(
            CommandDependencies dependencies,
            IEtlPlatformResolver platforms,
            ISsisAssessmentService service,
            IInformaticaAssessmentService informatica,
            ISimpleResultWriter<EtlSectionedText> writer)
            : base(dependencies, platforms)
        {
            _service = service ?? throw new System.ArgumentNullException(nameof(service));
            _informatica = informatica ?? throw new System.ArgumentNullException(nameof(informatica));
            _writer = writer ?? throw new System.ArgumentNullException(nameof(writer));
        }

        protected override Result Execute(
            string projectRoot,
            EtlPlatform platform,
            EtlScanPackageSettings settings)
        {
            // Only EtlPlatform.Informatica picks the workflow scan; every other resolved platform
            // value goes to the SSIS service.
            var result = platform == EtlPlatform.Informatica
                ? _informatica.ScanWorkflow(projectRoot, settings.PackagePath)
                : _service.ScanPackage(projectRoot, settings.PackagePath);
            // On failure nothing is written, and the service error is passed back as is.
            if (!result.TryRead(out var json, out var error))
            {
                return Result.Failure(error);
            }

            _writer.WriteResults(new EtlSectionedText(json));
            return Result.Success();
        }
    }

    public sealed class EtlScanPackageSettings : EtlTrackingSettings
    {
        /// <summary>
        /// First positional argument. It defaults to an empty string rather than null, so the
        /// services always receive a non-null path.
        /// </summary>
        [CommandArgument(0, "<package_path>")]
        [Description("Relative path of the package (SSIS) or workflow (Informatica) to scan")]
        public string PackagePath { get; init; } = string.Empty;
    }
}
