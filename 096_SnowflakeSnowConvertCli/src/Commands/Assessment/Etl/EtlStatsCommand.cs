/*
 * Prints ETL statistics for the resolved platform. After the base class settles on a platform,
 * Execute asks IInformaticaAssessmentService.Stats for EtlPlatform.Informatica, and
 * ISsisAssessmentService.Stats otherwise. It writes the returned object through the writer
 * matching its type, InformaticaStats or SsisStats. A failed service result is returned with its
 * error, and in that case nothing is written.
 */
using Snowflake.SnowConvert.Assessment.Services.Etl;
using Snowflake.SnowConvert.Assessment.Services.Informatica;
using Snowflake.SnowConvert.Assessment.Services.Ssis;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Etl
{
    /// <summary>
    /// Print the assessment's ETL statistics for packages (SSIS) or
    /// workflows (Informatica).
    /// </summary>
    public sealed class EtlStatsCommand : EtlTrackingCommandBase<EtlStatsSettings>
    {
        private readonly ISsisAssessmentService _service;
        private readonly IInformaticaAssessmentService _informatica;
        /// <summary>
        /// Two writers are needed because the platforms return different statistics types, unlike
        /// the text-based scan and summary commands.
        /// </summary>
        private readonly ISimpleResultWriter<SsisStats> _writer;
        private readonly ISimpleResultWriter<InformaticaStats> _informaticaWriter;

        protected override string CommandName => "stats";

        public EtlStatsCommand(
            CommandDependencies dependencies,
            IEtlPlatformResolver platforms,
            ISsisAssessmentService service,
            IInformaticaAssessmentService informatica,
            ISimpleResultWriter<SsisStats> writer,
            ISimpleResultWriter<InformaticaStats> informaticaWriter)
            : base(dependencies, platforms)
        {
            _service = service ?? throw new System.ArgumentNullException(nameof(service));
            _informatica = informatica ?? throw new System.ArgumentNullException(nameof(informatica));
            _writer = writer ?? throw new System.ArgumentNullException(nameof(writer));
            // Each dependency is checked separately, so the exception names the exact null
            // argument.
            _informaticaWriter = informaticaWriter
                ?? throw new System.ArgumentNullException(nameof(informaticaWriter));
        }

        protected override Result Execute(
            string projectRoot,
            EtlPlatform platform,
            EtlStatsSettings settings)
        {
            // The Informatica branch returns early; everything after it handles the remaining
            // platform values.
            if (platform == EtlPlatform.Informatica)
            {
                var infaResult = _informatica.Stats(projectRoot);
                if (!infaResult.TryRead(out var infaStats, out var infaError))
                {
                    return Result.Failure(infaError);
                }

                _informaticaWriter.WriteResults(infaStats);
                return Result.Success();
            }

            // Reached for every non-Informatica platform, so any EtlPlatform value other than
            // Informatica is treated as SSIS.
            var result = _service.Stats(projectRoot);
            if (!result.TryRead(out var stats, out var error))
            {
                return Result.Failure(error);
            }

            _writer.WriteResults(stats);
            return Result.Success();
        }
    }

    public sealed class EtlStatsSettings : EtlTrackingSettings
    {
    }
}
