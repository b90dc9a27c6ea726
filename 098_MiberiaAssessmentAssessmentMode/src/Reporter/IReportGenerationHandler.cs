/*
 * Raises start and finish events around report generation through internal before and after hooks,
 * the latter receiving the model and summary.
 */
using System;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Assessment.AssessmentMode.Reporter;

public interface IReportGenerationHandler
{
	event EventHandler ReportGenerationStart;

	event EventHandler<ReportGenerationEventArgs> ReportGenerationFinish;

	internal void BeforeReportGeneration();

	internal void AfterReportGeneration(IAssessmentModeModel model, IAssessmentSummary summary);
}
