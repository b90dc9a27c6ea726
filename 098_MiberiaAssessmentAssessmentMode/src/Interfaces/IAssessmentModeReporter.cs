/*
 * Contract that produces reports from a model and hands back the resulting summary.
 */
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Assessment.AssessmentMode.Interfaces;

public interface IAssessmentModeReporter
{
	void GenerateReports(IAssessmentModeModel assessmentModeModel, out AssessmentSummary summary);
}
