/*
 * Writes the ETL issues CSV report, but only when an ETL input path was configured. The
 * constructor makes that decision once and registers the report with telemetry only in that case.
 * ShouldBeGenerated then returns the stored flag.
 */
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Reporter;
using Microsoft.Extensions.Logging;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment.AssessmentMode.Writers;

[Export(typeof(ICustomReport))]
public class EtlReplatformIssuesReportWriter : SnowCustomReportWriter<EtlReplatformIssuesReportItem>
{
    private bool shouldGenerateReport;

    [ImportingConstructor]
    public EtlReplatformIssuesReportWriter(
        IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup,
        IAssessmentWriterModel writerModel,
        ITableRecordConverter<EtlReplatformIssuesReportItem> tableRecordConverter,
        IMigrationDataService migrationDataService,
        ILogger logger,
        ISnowTelemetry telemetry)
        : base(configurationProvider, setup, writerModel, tableRecordConverter, logger)
    {
        // A null or empty ETL input path turns the report off for the lifetime of this instance; a
        // later change to the path is not seen.
        shouldGenerateReport = !string.IsNullOrEmpty(migrationDataService.EtlInputPath);
        if (shouldGenerateReport)
        {
            telemetry.AddReport(Kind, FormattedReportName);
        }
    }

    public override string ReportName => "ETL.Issues.{0}.csv";

    protected override string EmptyReportMessage => "No ETL issues to report";

    protected override ReportKind Kind => ReportKind.EtlReplatformIssuesReport;

    protected override string ReportFriendlyName => "ETL issues report";

    protected override bool ShouldBeGenerated => shouldGenerateReport;
}
