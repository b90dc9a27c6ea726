/*
 * Immutable totals for one conversion result, with every value set only during initialization.
 */
using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Assessment.AssessmentMode.Storage;

public sealed class CategorizedSummaryRow
{
    public ConversionResult ConversionResult { get; init; }
    public int TotalCharCount { get; init; }
    public int Occurrences { get; init; }
    public int TotalLineCount { get; init; }
}
