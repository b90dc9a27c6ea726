/*
 * Pairs a summary with an optional report writer and, on request, passes that summary to the
 * writer together with the caller's model, code model reader, logger and path.
 */
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode.Reporter.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;

namespace Miberia.Assessment.AssessmentMode.Reporter;

public class AssessmentSummaryReport
{
    private readonly AssessmentSetup assessmentSetup;
    private readonly IAssessmentSummaryReportWriter? assessmentSummaryReportWriter;
    private readonly AssessmentSummary summary;

    /// <summary>
    /// Null when no writer was supplied.
    /// </summary>
    public string? ReportFileName => assessmentSummaryReportWriter?.ReportName;

    public AssessmentSummaryReport(IAssessmentSummaryReportWriter assessmentSummaryReportWriter, AssessmentSetup assessmentSetup, AssessmentSummary summary)
    {
        this.assessmentSummaryReportWriter = assessmentSummaryReportWriter;
        this.assessmentSetup = assessmentSetup;
        this.summary = summary;
    }

    public bool GenerateReport(IAssessmentModeModel assessmentModeModel, ICodeModelReader codeModelReader, ILogger logger, string reportPath)
    {
        // With no writer there is nothing to write, and the call still reports success by
        // returning true.
        if (assessmentSummaryReportWriter is null)
            return true;

        // Returns the writer's own result unchanged.
        return assessmentSummaryReportWriter.GenerateReport(summary, assessmentModeModel, codeModelReader, logger, reportPath);
    }
}
