/*
 * Wraps an ObjectSummary and exposes its counts. The line, character, parsing error and conversion
 * error totals are virtual, so subclasses can add to them. The derived not-converted figures read
 * those virtual totals, so an override changes them too.
 */
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Snow.Assessment;

public abstract class SnowObjectSummary(ObjectSummary summary)
{
    private readonly ObjectSummary summary = summary;

    public virtual int TotalCharCount => summary.TotalCharCount;
    public int SuccessConvertedCharacters => summary.SuccessConvertedCharacters;
    public virtual int ParsingErrors => summary.ParsingErrors;
    
    public virtual int ConversionErrors => summary.ConversionErrors;
    public int TotalOccurrences => summary.TotalOccurrences;

    public string Name => summary.GetName();

    /// <summary>
    /// 0 when there are no summary entries or no Success entry; otherwise it gives the occurrences
    /// recorded under Success.
    /// </summary>
    public int FullyConvertedOcurrences
    {
        get
        {
            if (summary.ConversionSummaryEntries is null)
            {
                return 0;
            }

            if (!summary.ConversionSummaryEntries.TryGetValue(ConversionResult.Success, out var summaryEntry))
            {
                return 0;
            }

            return summaryEntry.Occurrences;
        }
    }

    public virtual int TotalLineCount => summary.TotalLineCount;
    public int SuccessConvertedLines => summary.SuccessConvertedLines;
    public int TotalWarnings => summary.Warnings;

    public int NotConvertedLines => TotalLineCount - SuccessConvertedLines;

    public int NotConvertedCharacters => TotalCharCount - SuccessConvertedCharacters;
    /// <summary>
    /// Counts every occurrence that is not a Success, e.g. 10 in total with 7 successes gives 3.
    /// </summary>
    public int PartiallyConvertedOccurrences => TotalOccurrences - FullyConvertedOcurrences;
    protected ObjectSummary Summary => summary;
}
