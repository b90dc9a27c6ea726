/*
 * Contract that derives a conversion summary from a model.
 */
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Assessment.AssessmentMode.Interfaces;

public interface IAssessmentSummarizer
{
	AssessmentSummary GetConversionSummary(IAssessmentModeModel model);
}
