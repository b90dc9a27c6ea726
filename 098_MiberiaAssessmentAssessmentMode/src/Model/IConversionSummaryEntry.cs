/*
 * Marks an entry whose conversion result can be read and set.
 */
using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Assessment.AssessmentMode.Model;

public interface IConversionSummaryEntry
{
	ConversionResult ConversionResult { get; set; }
}
