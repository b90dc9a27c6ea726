/*
 * Declares the CSV report of aggregated issue items, switched on by the "CreateEstimationReports"
 * import and otherwise built entirely by the custom report base. It registers nothing with
 * telemetry.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Reporter.Interfaces;
using Miberia.Common.Utils.CsvUtils;
using Miberia.Assessment.AssessmentMode.Reporter;

namespace Miberia.Snow.Assessment;

[Export(typeof(ICustomReport))]
public class IssuesEstimationAggregateReportWriter : SnowCustomReportWriter<AggregateIssueItem>
{
    private readonly bool shouldBeGenerated;

    /// <summary>
    /// The import has no AllowDefault, so composition needs a "CreateEstimationReports" export to
    /// construct this writer.
    /// </summary>
    [ImportingConstructor]
    public IssuesEstimationAggregateReportWriter(IAssessmentConfigurationProvider configurationProvider,
        AssessmentSetup setup, IAssessmentWriterModel writerModel,
        ITableRecordConverter<AggregateIssueItem> tableRecordConverter, ILogger logger,
        [Import("CreateEstimationReports")] bool shouldBeGenerated)
        : base(configurationProvider, setup, writerModel, tableRecordConverter, logger)
    {
        this.shouldBeGenerated = shouldBeGenerated;
    }

    public override string ReportName => "IssuesEstimationAggregate.{0}.csv";
    protected override string ReportFriendlyName => "Issues Estimation Aggregate";
    protected override ReportKind Kind => ReportKind.IssuesAggregate;
    protected override string EmptyReportMessage => "No issues found.";
    protected override bool ShouldBeGenerated => shouldBeGenerated;
}
