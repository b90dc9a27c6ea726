/*
 * Adds the external-table report fields for Ansi assessments. It is built with the conversion-rate
 * mode selector, which it passes on to the base definition.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.AnsiToSnow;

[Export(typeof(AnsiReportFieldDefinition))]
public class AnsiReportFieldDefinition : ReportFieldDefinition
{
    [ImportingConstructor]
    public AnsiReportFieldDefinition(IConversionRateModeSelector conversionRateModeSelector) :
        base(conversionRateModeSelector)
    {
    }

    /// <summary>
    /// Appends ten external-table keys to the given list, each with the default text "0". They are
    /// three conversion rates, fully converted and total occurrences, parsing and conversion error
    /// totals, warnings, characters and lines of code. Keys are appended in this order and are not
    /// checked against keys already in the list.
    /// </summary>
    protected override void InitializeFields(List<IAssessmentKey> csvFields)
    {
        csvFields.Add(new AssessmentKey("ExternalTableObjectConversionRate", "0"));
        csvFields.Add(new AssessmentKey("ExternalTableCharacterConversionRate", "0"));
        csvFields.Add(new AssessmentKey("ExternalTableLoCConversionRate", "0"));
        csvFields.Add(new AssessmentKey("ExternalTableFullyConvertedOccurrences", "0"));
        csvFields.Add(new AssessmentKey("ExternalTableTotalOccurrences", "0"));
        csvFields.Add(new AssessmentKey("ExternalTableTotalParsingErrors", "0"));
        csvFields.Add(new AssessmentKey("ExternalTableTotalConversionErrors", "0"));
        csvFields.Add(new AssessmentKey("ExternalTableTotalWarnings", "0"));
        csvFields.Add(new AssessmentKey("ExternalTableTotalCharacters", "0"));
        csvFields.Add(new AssessmentKey("ExternalTableTotalLinesOfCode", "0"));
    }
}
