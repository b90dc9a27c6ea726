/*
 * Prints the assessment's ETL summary. Execute calls IInformaticaAssessmentService.Summary when
 * the resolved platform is EtlPlatform.Informatica, and ISsisAssessmentService.Summary for any
 * other value. The returned text goes to the writer wrapped in EtlSectionedText. On a failed
 * result the error is returned, and nothing is written.
 */
using Snowflake.SnowConvert.Assessment.Services.Etl;
using Snowflake.SnowConvert.Assessment.Services.Informatica;
using Snowflake.SnowConvert.Assessment.Services.Ssis;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Etl
{
    /// <summary>
    /// Print the ETL summary of the assessment for the resolved platform.
    /// </summary>
    public sealed class EtlSummaryCommand : EtlTrackingCommandBase<EtlSummarySettings>
    {
        private readonly ISsisAssessmentService _service;
        private readonly IInformaticaAssessmentService _informatica;
        private readonly ISimpleResultWriter<EtlSectionedText> _writer;

        protected override string CommandName => "summary";

        public EtlSummaryCommand(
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
            EtlSummarySettings settings)
        {
            // Both services return the same result shape, which lets a single conditional
            // expression pick the call.
            var result = platform == EtlPlatform.Informatica
                ? _informatica.Summary(projectRoot)
                : _service.Summary(projectRoot);
            if (!result.TryRead(out var json, out var error))
            {
                return Result.Failure(error);
            }

            // The text is wrapped in EtlSectionedText so this command shares its writer type with
            // scan-package.
            _writer.WriteResults(new EtlSectionedText(json));
            return Result.Success();
        }
    }

    public sealed class EtlSummarySettings : EtlTrackingSettings
    {
    }
}
