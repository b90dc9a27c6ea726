/*
 * Declares the CSV report of estimation issue items, switched on by the "CreateEstimationReports"
 * import and registered with telemetry in the constructor.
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
public class IssuesEstimationReportWriter : SnowCustomReportWriter<EstimationIssueItem>
{
    private readonly bool shouldBeGenerated;

    [ImportingConstructor]
    public IssuesEstimationReportWriter(IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup, IAssessmentWriterModel writerModel,
        ITableRecordConverter<EstimationIssueItem> tableRecordConverter, ILogger logger,
        ISnowTelemetry telemetry, [Import("CreateEstimationReports")] bool shouldBeGenerated)
        : base(configurationProvider, setup, writerModel, tableRecordConverter, logger )
    {
        this.shouldBeGenerated = shouldBeGenerated;
        // The telemetry call is made even when the flag is false.
        telemetry.AddReport(Kind, FormattedReportName);
    }

    public override string ReportName => "IssuesEstimation.{0}.csv";
    protected override string EmptyReportMessage => "No issues found";
    protected override ReportKind Kind => ReportKind.IssuesEstimation;
    protected override string ReportFriendlyName => "Issues Estimations";
    protected override bool ShouldBeGenerated => shouldBeGenerated;
}
