/*
 * Unassessed scope row that also records the language name of the objects it counts.
 */
namespace Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;

public class UnsupportedLanguageObjectRow : UnassessedScopeRow
{
    public UnsupportedLanguageObjectRow(string type, int numberOfObjects, int linesOfCode, string language)
        : base(type, numberOfObjects, linesOfCode)
    {
        Language = language;
    }

    public string Language { get; }
}
