/*
 * Writes the ETL elements CSV report when an ETL input path was configured. The path is read once
 * at construction. It decides whether the report is generated and registered with telemetry, and
 * it is kept for the empty-report message.
 */
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Reporter;
using Microsoft.Extensions.Logging;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment.AssessmentMode.Writers;

[Export(typeof(ICustomReport))]
public class EtlReplatformReportWriter : SnowCustomReportWriter<EtlReplatformReportItem>
{
    private bool shouldGenerateReport;
    private readonly string etlInputPath;

    [ImportingConstructor]
    public EtlReplatformReportWriter(
        IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup,
        IAssessmentWriterModel writerModel,
        ITableRecordConverter<EtlReplatformReportItem> tableRecordConverter,
        IMigrationDataService migrationDataService,
        ILogger logger,
        ISnowTelemetry telemetry)
        : base(configurationProvider, setup, writerModel, tableRecordConverter, logger)
    {
        // The path is stored because EmptyReportMessage is read after construction and must name
        // the same path that enabled the report.
        etlInputPath = migrationDataService.EtlInputPath;
        shouldGenerateReport = !string.IsNullOrEmpty(etlInputPath);
        if (shouldGenerateReport)
        {
            telemetry.AddReport(Kind, FormattedReportName);
        }
    }

    public override string ReportName => "ETL.Elements.{0}.csv";

    // Names the folder, so a folder with no readable ETL source is named in the report, not only in the log.
    protected override string EmptyReportMessage => $"No ETL files were processed in {etlInputPath}";

    protected override ReportKind Kind => ReportKind.EtlReplatformReport;

    protected override string ReportFriendlyName => "ETL replatform";

    /// <summary>
    /// This value is fixed at construction. With no ETL input path, the report is skipped and
    /// nothing is registered with telemetry.
    /// </summary>
    protected override bool ShouldBeGenerated => shouldGenerateReport;
}
