/*
 * Declares the CSV report of issue items with sorted rows, registered with telemetry on
 * construction. It has no flag of its own and leaves ShouldBeGenerated to the base class.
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
public class IssuesReportWriter : SnowCustomReportWriter<ReportIssueItem>
{
    [ImportingConstructor]
    public IssuesReportWriter(IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup, IAssessmentWriterModel writerModel,
        ITableRecordConverter<ReportIssueItem> tableRecordConverter, ILogger logger,
        ISnowTelemetry telemetry)
        : base(configurationProvider, setup, writerModel, tableRecordConverter, logger)
    {
        telemetry.AddReport(Kind, FormattedReportName);
    }

    public override string ReportName => "Issues.{0}.csv";
    protected override string EmptyReportMessage => "No issues found";
    protected override ReportKind Kind => ReportKind.Issues;
    /// <summary>
    /// Turns on row sorting in the base writer.
    /// </summary>
    protected override bool SortsRows => true;
    protected override string ReportFriendlyName => "Issues";
}
