/*
 * Metric fields reported per top-level object, mixing totals of characters, lines, occurrences,
 * errors and warnings with rates and a percentage; values are implicit, from TotalCharacters 0 to
 * NotConvertedObjectPercentage 17.
 */
namespace Miberia.Snow.Assessment;

/// <summary>
/// Metrics reported for top level objects.
/// </summary>
public enum TopLevelObjectField
{
    TotalCharacters,
    CharacterConversionRate,
    SuccessConvertedCharacters,
    TotalParsingErrors,
    TotalConversionErrors,
    TotalOccurrences,
    FullyConvertedOccurrences,
    TotalLinesOfCode,
    LocConversionRate,
    SuccessConvertedLines,
    TotalWarnings,
    ObjectConversionRate,
    ErrorLinesCount,
    ErrorCharactersCount,
    PartiallyConvertedOccurrences,
    PartialLoCConversionRate,
    PartialCharacterConversionRate,
    NotConvertedObjectPercentage,
}
