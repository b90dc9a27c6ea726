using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Assessment.AssessmentMode.Reporter.Interfaces;
using Miberia.Common.AssessmentModel.Report;
using Miberia.Common.Contracts.AssessmentModel;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;

namespace Miberia.Assessment.AssessmentMode;

/// <summary>
/// Exported through MEF; the logger and the conversion rate converter are optional imports and may
/// be null.
/// </summary>
[Export(typeof(IAssessmentModeReporter))]
public class AssessmentModeReporter : IAssessmentModeReporter
{
    private readonly AssessmentSetup assessmentSetup;
    private readonly IEnumerable<ICustomReport> customReports;
    private readonly IAssessmentSummarizer assessmentSummarizer;
    private readonly IConversionRateReportConverter conversionRateReportConverter;
    private readonly IEnumerable<IAssessmentSummaryReportWriter> assessmentSummaryReportWriters;
    private readonly ICodeModelWriter? codeModelWriter;
    private readonly ILogger? logger;

    [ImportingConstructor]
    public AssessmentModeReporter(
        AssessmentSetup assessmentSetup,
        IAssessmentSummarizer assessmentSummarizer,
        [Import(AllowDefault = true)] ILogger? logger,
        [Import(AllowDefault = true)] IConversionRateReportConverter conversionRateReportConverter,
        [ImportMany] IEnumerable<IAssessmentSummaryReportWriter> assessmentSummaryReportWriters,
        [ImportMany] IEnumerable<ICustomReport> customReports)
    {
        this.customReports = customReports;
        this.conversionRateReportConverter = conversionRateReportConverter;
        this.assessmentSummaryReportWriters = assessmentSummaryReportWriters;
        this.logger = logger;
        this.assessmentSetup = assessmentSetup;
        // The writer is captured at construction, so replacing AssessmentSetup.CodeModelWriter
        // later has no effect here.
        codeModelWriter = this.assessmentSetup.CodeModelWriter;
        this.assessmentSummarizer = assessmentSummarizer;
    }

    /// <summary>
    /// The writer is disposed first so that everything it wrote is flushed before the reader builds
    /// reports. It must therefore be set and must not be used again after this call. Custom reports
    /// run before the summary.
    /// </summary>
    public void GenerateReports(IAssessmentModeModel assessmentModeModel, out AssessmentSummary summary)
    {
        codeModelWriter!.Dispose();
        ReportGenerator reportGenerator = new(assessmentSetup.CodeModelReader!);
        GenerateNotificationsReport(reportGenerator);
        GenerateConversionRateReport(reportGenerator);
        GenerateCustomReports(assessmentModeModel, out summary);

        return;
    }

    private void GenerateNotificationsReport(ReportGenerator reportGenerator)
    {
        // The notification filter and catalog are taken from setup, so Notifications must not be
        // null when this report is enabled.
        if (assessmentSetup.Reports.IsReportToGenerate(ReportFlags.Notifications))
        {
            NotificationReportConverter notificationReportConverter = new NotificationReportConverter(assessmentSetup.Notifications.Filter);

            reportGenerator.GenerateNotificationsReport(GenerateReportName(assessmentSetup.ReportPath, assessmentSetup.SessionTimestamp!, "NotificationsReport"), assessmentSetup.Notifications.NotificationsCatalog, notificationReportConverter);
        }
    }

    private void GenerateConversionRateReport(ReportGenerator reportGenerator)
    {
        if (assessmentSetup.Reports.IsReportToGenerate(ReportFlags.ConversionRate))
        {
            // An injected converter supplies its own file name, without the session timestamp;
            // otherwise the default timestamped name is used.
            if (conversionRateReportConverter != null)
            {
                reportGenerator.GenerateAstConversionReport_Custom(Path.Combine(assessmentSetup.ReportPath, conversionRateReportConverter.ReportName), conversionRateReportConverter);
            }
            else
            {
                reportGenerator.GenerateAstConversionReport_Exclusive(GenerateReportName(assessmentSetup.ReportPath, assessmentSetup.SessionTimestamp!, "ConversionRateReport"));
            }
        }
    }

    private void GenerateSummaryReport(IAssessmentModeModel assessmentModeModel, ICodeModelReader codeModelReader, out AssessmentSummary summary)
    {
        // The summary is always computed and returned, even when the summary report is disabled or
        // no writers exist.
        summary = assessmentSummarizer.GetConversionSummary(assessmentModeModel);
        if (!assessmentSetup.Reports.IsReportToGenerate(ReportFlags.Summary) || assessmentSummaryReportWriters == null)
        {
            return;
        }
        foreach (var assessmentSummaryReportWriter in assessmentSummaryReportWriters)
        {
            AssessmentSummaryReport summaryReport = new(assessmentSummaryReportWriter, assessmentSetup, summary);
            summaryReport.GenerateReport(assessmentModeModel, codeModelReader, logger, assessmentSetup.ReportPath);
        }
    }

    /// <summary>
    /// Generates custom implementations of <see cref="ICustomReport"/> provided through dependency injection. All reports implementing this interface will be discovered
    /// and generated depending on the <see cref="AssessmentSetup.Reports"/> settings.
    /// </summary>
    /// <param name="assessmentModeModel">Assessment model containing the information required to generate the reports.</param>
    /// <param name="summary">Resulting summary of the assessment. This may contain data also used by reports.</param>
    private void GenerateCustomReports(IAssessmentModeModel assessmentModeModel, out AssessmentSummary summary)
    {
        if (assessmentSetup.Reports.IsReportToGenerate(ReportFlags.Customs))
        {
            foreach (var customReport in OrderReports(customReports))
            {
                customReport.GenerateReport(assessmentModeModel.CodeModelReader, assessmentModeModel, logger, assessmentSetup.ReportPath);
            }
        }

        // Runs after the custom reports, so summary writers can rely on what those reports
        // produced.
        GenerateSummaryReport(assessmentModeModel, assessmentModeModel.CodeModelReader, out summary);
    }

    /// <summary>
    /// Orders reports based on their <see cref="ICustomReport.WriteOrder"/> value to ensure reports that require previous information are generated before said information is needed by a later report.
    /// First <see cref="ICustomReport"/> demands a lower number of <see cref="ICustomReport.WriteOrder"/> to be generated. For instance, <see cref="ICustomReport"/> with <see cref="ICustomReport.WriteOrder"/>
    /// equal to 50 will be generated first than any report with a greater value. Besides, if they have the same <see cref="ICustomReport.WriteOrder"/> in such case the current order will be preserved.
    /// </summary>
    /// <param name="reports">The collection of reports to be sorted by their WriteOrder property</param>
    /// <returns></returns>
    private static IEnumerable<ICustomReport> OrderReports(IEnumerable<ICustomReport> reports)
    {
        // The original index is kept as a tie-breaker, so reports with equal WriteOrder keep their
        // discovery order.
        return reports.Select((report, index) => (report, index))
                  .OrderBy(item => item.report.WriteOrder)
                  .ThenBy(item => item.index)
                  .Select(item => item.report);
    }

    private string GenerateReportName(string path, string timestamp, string reportName)
    {
        string filePath;
        // For example, "NotificationsReport" with timestamp "T1" becomes
        // "NotificationsReport.T1.csv"; without a timestamp it becomes "NotificationsReport.csv".
        string fileName = (string.IsNullOrEmpty(timestamp)) ? reportName : reportName + "." + timestamp;
        filePath = Path.Combine(path, fileName + ".csv");

        return filePath;
    }
}
