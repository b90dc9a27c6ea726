/*
 * Enumerates file-level report metrics: counts, sizes, error and warning totals, and full or
 * partial conversion rates. The values are implicit and follow declaration order, so inserting a
 * member renumbers every member after it.
 */
namespace Miberia.Snow.Assessment;
public enum FileField
{
    UnrecognizedElements,
    UnrecognizedElementsLOC,
    FileCount,
    SizeMB,
    FilesConversionRate,
    FilesNotGeneratedPercentage,
    TotalParsingErrors,
    TotalConversionErrors,
    TotalWarnings,
    TotalCharacters,
    LinesCount,
    LocConversionRate,
    TotalOccurrences,
    FullyConvertedOccurrences,
    CharacterConversionRate,
    FilesNotGenerated,
    ErrorLinesCount,
    ErrorCharactersCount,
    PartiallyConvertedOccurrences,
    PartialLoCConversionRate,
    PartialCharacterConversionRate
}
