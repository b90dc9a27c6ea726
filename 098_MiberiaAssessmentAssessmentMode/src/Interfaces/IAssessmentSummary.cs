/*
 * Read-only totals for a run: error, parse-error and warning counts, converted and total lines and
 * characters, both rates, per-object summaries and the source model.
 */
using System.Collections.Generic;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Assessment.AssessmentMode.Interfaces;

public interface IAssessmentSummary
{
	int TotalConversionErrors { get; }
	int TotalParsingErrors { get; }
	int TotalWarnings { get; }
	int TotalConvertedLines { get; }
	int TotalConvertedCharacters { get; }
	double CharacterConversionRate { get; }
	double LoCConversionRate { get; }
	int TotalCharacters { get; }
	int TotalLines { get; }

	IList<ObjectSummary> ObjectSummaries { get; }
	IAssessmentModeModel Model { get; }
}
