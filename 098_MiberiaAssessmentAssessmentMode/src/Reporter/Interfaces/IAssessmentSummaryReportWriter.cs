/*
 * Contract that writes a summary report to a path from the summary, model and code model reader,
 * logging through the given logger and returning a success flag.
 */
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Common.Contracts.AssessmentModel;

namespace Miberia.Assessment.AssessmentMode.Reporter.Interfaces;

public interface IAssessmentSummaryReportWriter : IReport
{
	bool GenerateReport(AssessmentSummary assessmentSummary, IAssessmentModeModel assessmentModeModel, ICodeModelReader codeModelReader, ILogger logger, string reportPath);
}
