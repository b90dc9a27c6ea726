/*
 * Declares the CSV report of ETL and BI repointing items, registered with telemetry on
 * construction. Unlike the other custom reports shown, it overrides the empty case and writes
 * nothing when there are no items.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Assessment.AssessmentMode.Reporter.Interfaces;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment;

[Export(typeof(ICustomReport))]
public class EtlAndBiRepointingReportWriter : SnowCustomReportWriter<EtlAndBiRepointingReportItem>
{
    [ImportingConstructor]
    public EtlAndBiRepointingReportWriter(IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup, IAssessmentWriterModel writerModel,
        ITableRecordConverter<EtlAndBiRepointingReportItem> tableRecordConverter, ILogger logger, ISnowTelemetry telemetry)
        : base(configurationProvider, setup, writerModel, tableRecordConverter, logger)
    {
        telemetry.AddReport(Kind, FormattedReportName);
    }

    public override string ReportName => "ETLAndBiRepointing.{0}.csv";

    protected override string EmptyReportMessage => "No ETL or BI files were processed";
    protected override ReportKind Kind => ReportKind.EtlAndBiRepointingReport;
    protected override string ReportFriendlyName => "ETL and BI repointing";

    /// <summary>
    /// Replaces the base empty-report path with a fixed false result; the path argument is ignored.
    /// </summary>
    protected override bool GenerateEmptyReport(string path)
    {
        // An empty report is never generated
        return false;
    }
}
